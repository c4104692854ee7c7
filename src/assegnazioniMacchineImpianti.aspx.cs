/*
 * Page class that only declares the mod_assegnazioniMacchineImpianti control field and has an
 * empty Page_Load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public class assegnazioniMacchineImpianti : SteamWare.UserPage
{
    protected mod_assegnazioniMacchineImpianti mod_assegnazioniMacchineImpianti1;

    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
