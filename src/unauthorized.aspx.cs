/*
 * Page class that only declares the mod_unauthorized control field and has an empty Page_Load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public class unauthorized : SteamWare.UserPage
{
    
    protected mod_unauthorized Mod_unauthorized1;

    protected void Page_Load(object sender, EventArgs e)
    {
    }

}
