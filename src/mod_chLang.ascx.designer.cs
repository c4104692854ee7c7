public partial class mod_chLang
{
    protected global::System.Web.UI.WebControls.Label lblScegli;
    protected global::System.Web.UI.WebControls.DataList dataListLingue;
    protected global::System.Web.UI.WebControls.ObjectDataSource ods_lingueApp;
}
