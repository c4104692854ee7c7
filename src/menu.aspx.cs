/*
 * Page class that only declares the mod_main_help control field and has an empty Page_Load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public class menu : SteamWare.UserPage
{
    protected mod_main_help mod_main_help;

    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
