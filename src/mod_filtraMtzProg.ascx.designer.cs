public partial class WebUserControls_mod_filtraMtzProg
{
    protected global::mod_filtro mod_filtroTipo;
    protected global::System.Web.UI.WebControls.ObjectDataSource odsTipo;
    protected global::mod_filtro mod_filtroImpianto;
    protected global::System.Web.UI.WebControls.ObjectDataSource odsImpianti;
    protected global::mod_filtro mod_filtroMacchina;
    protected global::System.Web.UI.WebControls.ObjectDataSource odsMacchine;
}
