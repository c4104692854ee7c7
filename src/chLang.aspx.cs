/*
 * Page class that only declares the mod_chLang control field.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SteamWare.memLayer;

public class chLang : SteamWare.UserPage
{

    protected mod_chLang Mod_chLang1;

}
