public partial class mod_assegnazioniMacchineImpianti
{
    protected global::System.Web.UI.WebControls.DropDownList ddlImpianto_A;
    protected global::System.Web.UI.WebControls.DropDownList ddlImpianto_B;
    protected global::mod_macchine mod_macchine1;
    protected global::System.Web.UI.WebControls.Button btnA2B;
    protected global::System.Web.UI.WebControls.Button btnB2A;
    protected global::mod_macchine mod_macchine2;
    protected global::System.Web.UI.WebControls.ObjectDataSource ods;
    protected global::System.Web.UI.WebControls.Label lblWarning;
}
