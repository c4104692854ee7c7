/*
 * Hosts the mod_anagLocazioni1 user control on a UserPage; Page_Load is empty.
 */
using System;
using SteamWare;
using SteamWare.memLayer;

namespace GIM_site
{
    public class anagLocazioni : UserPage
    {
        protected GIM_site.WebUserControls.mod_anagLocazioni mod_anagLocazioni1;

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
