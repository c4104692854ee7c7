public partial class mod_dettMtzProg
{
    protected global::System.Web.UI.WebControls.Label lblInsNewIntPro;
    protected global::mod_filtro mod_filtroImpianto;
    protected global::System.Web.UI.WebControls.ObjectDataSource odsImpianti;
    protected global::System.Web.UI.WebControls.Label lblDescrMtzPro;
    protected global::System.Web.UI.WebControls.TextBox txtDescrizione;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvDescrizione;
    protected global::System.Web.UI.WebControls.Label lblMacchineInteressate;
    protected global::System.Web.UI.WebControls.Label lblTxtCerca;
    protected global::System.Web.UI.WebControls.TextBox txtCercaMacchine;
    protected global::System.Web.UI.WebControls.ListBox listMacchine;
    protected global::System.Web.UI.WebControls.ObjectDataSource odsMacchine;
    protected global::System.Web.UI.WebControls.Label lblInizioMtzPro;
    protected global::System.Web.UI.WebControls.TextBox txtDataInizio;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvData;
    protected global::AjaxControlToolkit.CalendarExtender CalendarExtender1;
    protected global::System.Web.UI.WebControls.Label lblPrior;
    protected global::System.Web.UI.WebControls.DropDownList ddlPrior;
    protected global::System.Web.UI.WebControls.ObjectDataSource odsPrior;
    protected global::System.Web.UI.WebControls.CheckBox chkImpFermo;
    protected global::System.Web.UI.WebControls.Label lblTipoGuasto;
    protected global::System.Web.UI.WebControls.DropDownList ddlTipo;
    protected global::System.Web.UI.WebControls.ObjectDataSource odsTipo;
    protected global::System.Web.UI.WebControls.Label lblFreq;
    protected global::System.Web.UI.WebControls.DropDownList ddlFreq;
    protected global::System.Web.UI.WebControls.ObjectDataSource odsFreq;
    protected global::System.Web.UI.WebControls.Label lblCadenza;
    protected global::System.Web.UI.WebControls.TextBox txtCadenza;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvCad;
    protected global::System.Web.UI.WebControls.Button btnCreaMtzPro;
    protected global::System.Web.UI.WebControls.ValidationSummary valSummary;
}
