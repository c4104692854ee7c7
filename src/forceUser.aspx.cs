/*
 * Login page in forced mode. On a successful login from the login control it redirects to the page
 * stored in session under nextPage, or to menu.aspx when none is stored.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SteamWare.memLayer;

public class forceUser : System.Web.UI.Page
{
    protected mod_login Mod_login1;

    /// <summary>
    /// An empty string from ML.StringSessionObj selects the menu.aspx default.
    /// </summary>
    protected string _nextPage
    {
        get {
            string res = ML.StringSessionObj("nextPage");
            if (res == "")
                res = "menu.aspx";
            return res;
        }

    }

    protected void Page_Load(object sender, EventArgs e)
    {
        Mod_login1.modoLogin = SteamWare.loginMode.forced;
    }

    /// <summary>
    /// Handlers are wired in OnInit so that they exist before the login control raises its events
    /// later in the request. They are removed again in OnUnload.
    /// </summary>
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        Mod_login1.Login_ok += new EventHandler(Mod_login1_Login_ok);
        Mod_login1.Login_Error += new EventHandler(Mod_login1_Login_Error);
    }

    void Mod_login1_Login_Error(object sender, EventArgs e)
    {
    }

    void Mod_login1_Login_ok(object sender, EventArgs e)
    {
        Response.Redirect(_nextPage);
    }

    protected override void OnUnload(EventArgs e)
    {
        base.OnUnload(e);
        Mod_login1.Login_ok -= new EventHandler(Mod_login1_Login_ok);
        Mod_login1.Login_Error -= new EventHandler(Mod_login1_Login_Error);
    }

}
