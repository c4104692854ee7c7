/*
 * Page class that declares the mod_fixCal and mod_calChiusura control fields; its Page_Load is
 * empty.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public class calendChiusura : SteamWare.UserPage
{
    protected mod_fixCal mod_fixCal1;
    protected mod_calChiusura mod_calChiusura1;

    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
