public partial class mod_dettaglioIntervento
{
    protected global::System.Web.UI.WebControls.LinkButton btnElenco;
    protected global::System.Web.UI.WebControls.Button btnCompilaMtz;
    protected global::System.Web.UI.WebControls.Button btnEditFull;
    protected global::System.Web.UI.WebControls.Button btnCancel;
    protected global::AjaxControlToolkit.ConfirmButtonExtender cbeCancel;
    protected global::GIM_site.WebUserControls.mod_dettInt_default mod_dettInt_default;
    protected global::GIM_site.WebUserControls.mod_dettInt_full mod_dettInt_full;
}
