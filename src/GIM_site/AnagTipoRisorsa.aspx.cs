/*
 * Hosts the mod_tipoRisorsa1 user control on a UserPage; its own load handler adds no logic.
 */
using SteamWare;
using SteamWare.memLayer;

namespace GIM_site
{
    public class AnagTipoRisorsa : UserPage
    {
        protected GIM_site.WebUserControls.mod_tipoRisorsa mod_tipoRisorsa1;

        protected void Page_Load(object sender, System.EventArgs e)
        {
        } // fine funz
    } // fine classe
}
