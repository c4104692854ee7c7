public partial class mod_gestUtentiGIM
{
    protected global::System.Web.UI.WebControls.Label lblUsers;
    protected global::System.Web.UI.WebControls.GridView grViewUsers;
    protected global::System.Web.UI.WebControls.Button btnPromuovi;
    protected global::System.Web.UI.WebControls.Label lblSuperusers;
    protected global::System.Web.UI.WebControls.GridView grViewSuperusers;
    protected global::System.Web.UI.WebControls.Button btnDeclassa;
    protected global::System.Web.UI.WebControls.Label lblWarning;
}
