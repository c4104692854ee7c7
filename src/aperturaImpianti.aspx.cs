/*
 * Page class that only declares the mod_aperturaImpianti control field and has an empty Page_Load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public class aperturaImpianti : SteamWare.UserPage
{
    protected mod_aperturaImpianti mod_aperturaImpianti1;

    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
