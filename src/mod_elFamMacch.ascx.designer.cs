public partial class mod_elFamMacch {
    protected global::System.Web.UI.WebControls.GridView grView;
    protected global::System.Web.UI.WebControls.Label lblNumRec;
    protected global::System.Web.UI.WebControls.ObjectDataSource ods;
}
