public partial class mod_calChiusura
{
    protected global::System.Web.UI.WebControls.GridView grView;
    protected global::System.Web.UI.WebControls.Label lblNumRec;
    protected global::System.Web.UI.WebControls.ObjectDataSource ods;
    protected global::System.Web.UI.WebControls.Button btnShowInsPeriodo;
    protected global::System.Web.UI.WebControls.Panel pnlInsPeriodo;
    protected global::System.Web.UI.WebControls.Label lblDataFrom;
    protected global::System.Web.UI.WebControls.TextBox txtDataFrom;
    protected global::AjaxControlToolkit.CalendarExtender CalendarExtender2;
    protected global::System.Web.UI.WebControls.Label lblDataTo;
    protected global::System.Web.UI.WebControls.TextBox txtDataTo;
    protected global::AjaxControlToolkit.CalendarExtender CalendarExtender3;
    protected global::System.Web.UI.WebControls.Label lblDescrizione;
    protected global::System.Web.UI.WebControls.TextBox txtDescrizione;
    protected global::System.Web.UI.WebControls.Button btnInsPeriodo;
    protected global::System.Web.UI.WebControls.Label lblWarning;
}
