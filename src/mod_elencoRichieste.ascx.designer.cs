public partial class mod_elencoRichieste {
    protected global::System.Web.UI.WebControls.CheckBox chkMostraIntChiusi;
    protected global::System.Web.UI.WebControls.DropDownList ddlFiltAmbito;
    protected global::System.Web.UI.WebControls.ObjectDataSource odsAmbito;
    protected global::mod_periodoAnalisi mod_periodoAnalisi1;
    protected global::System.Web.UI.WebControls.GridView grView;
    protected global::System.Web.UI.WebControls.ObjectDataSource ods;
    protected global::System.Web.UI.WebControls.HiddenField hfValoreCercato;
    protected global::System.Web.UI.WebControls.Label lblNumRec;
    protected global::System.Web.UI.WebControls.Label lblWarning;
}
