public partial class mod_aperturaImpianti
{
    protected global::System.Web.UI.WebControls.GridView grView;
    protected global::System.Web.UI.WebControls.ObjectDataSource ods;
}
