/*
 * Page class that only declares the mod_priorita control field and has an empty Page_Load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public class priorita : SteamWare.UserPage
{
    protected mod_priorita mod_priorita1;

    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
