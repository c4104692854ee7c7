using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using static SteamWare.user_std;

/// <summary>
/// Messaggio di utente non autorizzato, con il nome dell'utente Windows e il link di auto-registrazione.
/// </summary>
public class mod_unauthorized : SteamWare.ApplicationUserControl
{
    protected Label lblTitolo;
    protected Label lblUtente;
    protected HyperLink hlAutoEnroll;

    protected override void traduciObj()
    {
        base.traduciObj();
        lblTitolo.Text = traduci("utenteNonAutorizzato");
        lblUtente.Text = Page.User.Identity.Name;
        hlAutoEnroll.Text = traduci("lblRegNewUser");
    }
}
