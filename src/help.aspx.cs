/*
 * Help page that sets a translated link to the manual under ~/help/<language>/index.html. The
 * language segment comes from the current user's lingua value.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SteamWare;

public class help : SteamWare.UserPage
{

    protected System.Web.UI.WebControls.HyperLink lnkHelp;

    protected void Page_Load(object sender, EventArgs e)
    {
        lnkHelp.Text = this.traduci("ApriManualeHelp");
        lnkHelp.NavigateUrl = string.Format("~/help/{0}/index.html", user_std.UtSn.lingua);
    }

}
