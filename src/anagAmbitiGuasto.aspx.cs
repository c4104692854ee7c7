/*
 * Page class that only declares the mod_anagAmbitiGuasto control field and has an empty Page_Load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public class anagAmbitiGuasto : SteamWare.UserPage
{
    protected mod_anagAmbitiGuasto mod_anagAmbitiGuasto1;

    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
