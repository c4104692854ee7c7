/*
 * A user control that signs the user in and reports the outcome through the Login_ok and
 * Login_Error events. In normal mode it uses the Windows identity of the request on first load. In
 * forced mode it uses the domain and user name typed in and sent by the button. modoLogin must be
 * set before Page_Load, because it decides both the path taken and whether the typed-login panel
 * is visible.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SteamWare;
using static SteamWare.user_std;

/// <summary>
/// Login utente: in modo normale usa l'utente Windows della richiesta, in modo forzato
/// l'utente digitato (dominio e nome utente).
/// </summary>
public class mod_login : System.Web.UI.UserControl
{
    protected Panel pnlForzato;
    protected Label lblDominio;
    protected TextBox txtDominio;
    protected Label lblUtente;
    protected TextBox txtUtente;
    protected Button btnLogin;
    protected Label lblMessaggio;

    public event EventHandler Login_ok;
    public event EventHandler Login_Error;

    public loginMode modoLogin { get; set; }

    protected void Page_Load(object sender, EventArgs e)
    {
        pnlForzato.Visible = modoLogin == loginMode.forced;
        if (modoLogin == loginMode.normal && !Page.IsPostBack)
        {
            // utente Windows: DOMINIO\utente
            string[] parti = Page.User.Identity.Name.Split("\\".ToCharArray(), 2);
            // "D\x" gives domain "D" and user "x". A name with no backslash gives an empty domain
            // and the whole name as the user.
            eseguiLogin(parti.Length == 2 ? parti[0] : "", parti[parti.Length - 1], false);
        }
        else if (!Page.IsPostBack)
        {
            lblDominio.Text = UtSn.Traduci("lblDominio");
            lblUtente.Text = UtSn.Traduci("lblUtente");
            btnLogin.Text = UtSn.Traduci("btnLogin");
        }
    }

    protected void btnLogin_Click(object sender, EventArgs e)
    {
        eseguiLogin(txtDominio.Text.Trim(), txtUtente.Text.Trim(), true);
    }

    private void eseguiLogin(string dominio, string utente, bool forzato)
    {
        UtSn.startUpUtente(dominio, utente);
        // The forced flag is set only when a typed login succeeds. The Windows path always clears
        // it.
        UtSn.isForcedUser = forzato && UtSn.isAuth;
        if (UtSn.isAuth)
        {
            Login_ok?.Invoke(this, new EventArgs());
        }
        else
        {
            // On failure the message is shown before Login_Error is raised, so a handler can still
            // replace or hide it.
            lblMessaggio.Text = UtSn.Traduci("utenteNonAutorizzato");
            Login_Error?.Invoke(this, new EventArgs());
        }
    }
}
