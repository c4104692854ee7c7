using SteamWare;
using SteamWare.memLayer;

namespace GIM_site
{
    /// <summary>
    /// form mini per associazione tag....
    /// </summary>
    public class AnagTags : UserPage
    {
        protected GIM_site.WebUserControls.mod_tags mod_tags;

        /// <summary>
        /// All tag logic lives in the mod_tags control.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // nulla da fare
        } // fine sub
    } // fine classe
}
