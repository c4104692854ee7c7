public partial class mod_dataOra
{
    protected global::System.Web.UI.WebControls.Label lblData;
    protected global::System.Web.UI.WebControls.TextBox txtData;
    protected global::AjaxControlToolkit.CalendarExtender CalendarExtender1;
    protected global::System.Web.UI.WebControls.Panel pnlDropDown;
    protected global::System.Web.UI.WebControls.Label lblOra;
    protected global::System.Web.UI.WebControls.DropDownList ddlOra;
    protected global::System.Web.UI.WebControls.Label lblMin;
    protected global::System.Web.UI.WebControls.DropDownList ddlMin;
    protected global::System.Web.UI.WebControls.Panel pnlText;
    protected global::System.Web.UI.WebControls.Label lblTime;
    protected global::System.Web.UI.WebControls.TextBox txtTime;
    protected global::AjaxControlToolkit.MaskedEditExtender mee_Ora;
}
