/*
 * Self-registration form. The first GET fills labels and button text with translations. The save
 * button creates a user from the Windows identity plus the typed surname, name and e-mail, then
 * grants a base right whose cdc, module and function come from configuration. Each step is logged
 * before it runs, and the outcome redirects to the menu or to the unauthorized page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SteamWare;
using SteamWare.memLayer;
using SteamWare.DataWrap;

public class autoEnroll : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.Label lblRegNewUser;
    protected System.Web.UI.WebControls.Label lblSurname;
    protected System.Web.UI.WebControls.TextBox txtCognome;
    protected System.Web.UI.WebControls.RequiredFieldValidator rfvCognome;
    protected System.Web.UI.WebControls.Label lblName;
    protected System.Web.UI.WebControls.TextBox txtNome;
    protected System.Web.UI.WebControls.RequiredFieldValidator rfvNome;
    protected System.Web.UI.WebControls.Label lblEmail;
    protected System.Web.UI.WebControls.TextBox txtEmail;
    protected System.Web.UI.WebControls.RequiredFieldValidator rfvEmail;
    protected System.Web.UI.WebControls.Button btnSave;

    protected void Page_Load(object sender, EventArgs e)
    {
        // testo
        if (!this.Page.IsPostBack)
        {
            traduciObj();
        }

    }

    private void traduciObj()
    {
        lblRegNewUser.Text = traduci("lblRegNewUser");
        lblSurname.Text = traduci("lblSurname");
        lblName.Text = traduci("lblName");
        lblEmail.Text = traduci("lblEmail");
        btnSave.Text = traduci("btnSave");
    }

    public string traduci(object lemma)
    {
        return user_std.UtSn.Traduci(lemma.ToString());
    }
    
    protected void btnSave_Click(object sender, EventArgs e)
    {
        bool res = false;

        string accesso = this.Page.User.Identity.Name;
        string[] parti = accesso.Split("\\".ToCharArray(), 2);

        // Creation and right assignment sit in separate try blocks, so the right is still
        // attempted after a failed creation. Each failure is logged at error level together with
        // the exception.
        try
        {
            logger.lg.scriviLog(string.Format("inserimento utente con i seguenti parametri:\r\n dominio:{0}\r\n username: {1}\r\n cognome: {2}\r\n nome: {3}\r\n cdc: {4}\r\n email: {5}\r\n matricola: {6}\r\n sigla: {7}",
                parti[0], parti[1], txtCognome.Text, txtNome.Text, ML.confReadString("autoEnrollCdc"), txtEmail.Text, "999", "-"), tipoLog.Info);
            // 1. creazione utente
            res = user_std.UtSn.creaUtente(parti[0], parti[1], txtCognome.Text, txtNome.Text, ML.confReadString("autoEnrollCdc"), txtEmail.Text, "999", "-");
        }
        catch (Exception ex)
        {
            logger.lg.scriviLog(string.Format("Errore nella creazione utente {0}/{1}:\r\n {2}", parti[0], parti[1], ex), tipoLog.Er);
        }
        // res is overwritten here, so the redirect follows the result of the right assignment. If
        // this call throws, res keeps the creation result.
        try
        {
            logger.lg.scriviLog(string.Format("inserimento diritto utente con i seguenti parametri:\r\n username:{0}\r\n cdc: {1}\r\n modulo: {2}\r\n funzione: {3}\r\n potere di acq: {4}", parti[1], ML.confReadString("autoEnrollCdc"), ML.confReadString("autoEnrollModulo"), ML.confReadString("autoEnrollFunzione"), ""), tipoLog.Info);
            // assegnazione diritto di base
            res = user_std.UtSn.assegnaDirittoUtente(parti[1], ML.confReadString("autoEnrollCdc"), ML.confReadString("autoEnrollModulo"), ML.confReadString("autoEnrollFunzione"));
        }
        catch (Exception ex)
        {
            logger.lg.scriviLog(string.Format("Errore nell'assegnazione del diritto a {0}:\r\n {1}", parti[1], ex), tipoLog.Er);
        }

        // On true the user goes to the menu. On false the attempt is logged at Security level and
        // the user goes to the unauthorized page.
        if (res)
        {
            logger.lg.scriviLog(string.Format("Registrato nuovo utente con autoenroll: {0}/{1}", parti[0], parti[1]), tipoLog.Info);
            Response.Redirect("./menu.aspx");
        }
        else
        {
            logger.lg.scriviLog(string.Format("Utente non autorizzato: {0}/{1}", parti[0], parti[1]), tipoLog.Security);
            Response.Redirect("./unauthorized.aspx");
        }
    }
}
