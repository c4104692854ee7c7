/*
 * Page class that only declares the mod_tipoGuasto control field and has an empty Page_Load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public class tipoGuasto : SteamWare.UserPage
{
    protected mod_tipoGuasto mod_tipoGuasto1;

    protected void Page_Load(object sender, EventArgs e)
    {
    }

}
