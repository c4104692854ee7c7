public partial class mod_famiglieMacchine
{
    protected global::mod_elFamMacch mod_elFamMacch1;
    protected global::mod_elMacch2Fam mod_elMacch2Fam1;
    protected global::System.Web.UI.WebControls.Button btnShowAdd;
    protected global::System.Web.UI.WebControls.Panel pnlSceltaMacchine;
    protected global::System.Web.UI.WebControls.Label lblMacchineInteressate;
    protected global::System.Web.UI.WebControls.ListBox listMacchine;
    protected global::System.Web.UI.WebControls.Button btnAddMacchine;
    protected global::System.Web.UI.WebControls.Label lblWarning;
}
