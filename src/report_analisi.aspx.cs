/*
 * Page class that only declares the mod_reportInterventi control field and has an empty Page_Load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public class report_analisi : SteamWare.UserPage
{
    protected mod_reportInterventi mod_reportInterventi1;

    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
