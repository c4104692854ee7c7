/*
 * Page class that only declares the mod_gestUtentiGIM control field and has an empty Page_Load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public class gestUtentiGIM : SteamWare.UserPage
{
    protected mod_gestUtentiGIM mod_gestUtentiGIM1;

    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
