public partial class mod_elMacch2Fam {
    protected global::System.Web.UI.WebControls.GridView grView;
    protected global::System.Web.UI.WebControls.Label lblNumRec;
    protected global::System.Web.UI.WebControls.Label lblFamMacc;
    protected global::System.Web.UI.WebControls.ObjectDataSource ods;
}
