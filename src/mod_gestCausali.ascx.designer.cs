public partial class mod_gestCausali
{
    protected global::mod_filtro mod_filtroFam;
    protected global::System.Web.UI.WebControls.ObjectDataSource odsFam;
    protected global::System.Web.UI.WebControls.GridView grView;
    protected global::System.Web.UI.WebControls.Label lblNumRec;
}
