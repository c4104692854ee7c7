/*
 * Page class that only declares the mod_famiglieMacchine control field and has an empty Page_Load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public class famiglieMacchine : SteamWare.UserPage
{

    protected mod_famiglieMacchine mod_famiglieMacchine1;

    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
