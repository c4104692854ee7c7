/*
 * Page class that only declares the mod_gestCausali control field and has an empty Page_Load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public class gestioneCausali : SteamWare.UserPage
{
    protected mod_gestCausali mod_gestCausali1;

    protected void Page_Load(object sender, EventArgs e)
    {
    }

}
