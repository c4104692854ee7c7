/*
 * Page class that declares the mod_insertRichiesta and mod_fixCal control fields and has an empty
 * Page_Load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public class insertRichiesta : SteamWare.UserPage
{
    protected mod_insertRichiesta mod_insertRichiesta1;
    protected mod_fixCal mod_fixCal1;

    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
