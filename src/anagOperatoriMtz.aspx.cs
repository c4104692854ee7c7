/*
 * Page class that only declares the mod_anagOpMtz control field and has an empty Page_Load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public class AnagOperatoriMtz : SteamWare.UserPage
{
    protected mod_anagOpMtz mod_anagOpMtz1;

    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
