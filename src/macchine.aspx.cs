/*
 * Machine page that sets the view of its mod_macchine control to tipoVistaMod.nonIntera on every
 * load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SteamWare;

public class macchine : SteamWare.UserPage
{
    protected mod_macchine mod_macchine1;
    protected mod_fixCal mod_fixCal1;

    protected void Page_Load(object sender, EventArgs e)
    {
        mod_macchine1.vistaModulo = tipoVistaMod.nonIntera;
    }
}
