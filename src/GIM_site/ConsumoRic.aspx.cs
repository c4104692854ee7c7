using System;
using SteamWare;
using SteamWare.memLayer;

namespace GIM_site
{
    /// <summary>
    /// consumo ricambi su intervento
    /// </summary>
    public class ConsumoRic : UserPage
    {
        protected System.Web.UI.WebControls.HyperLink hlReturn;
        protected GIM_site.WebUserControls.mod_ricercaItem mod_ricercaItem;
        protected GIM_site.WebUserControls.mod_MovMag2Int mod_MovMag2Int;

        protected void Page_Load(object sender, EventArgs e)
        {
            // aggancio evento nuovo record
            mod_ricercaItem.eh_newrecord += Mod_ricercaItem_eh_newrecord;
            if (!Page.IsPostBack)
            {
                int numIntervento = 0;
                // A missing session value or an intervention with no rows throws; the catch leaves
                // idxMacchina unset.
                try
                {
                    // recupero la macchina dell'intervento selezionato
                    numIntervento = ML.IntSessionObj("numIntMtz_sel");
                    mod_ricercaItem.idxMacchina = TA_app.obj.taInterventiMtz.getByIdx(numIntervento)[0].idxMacchina;
                }
                catch
                {
                } // fine try-catch
            } // fine if
        } // fine sub

        /// <summary>
        /// A new consumption record reloads the movement list.
        /// </summary>
        private void Mod_ricercaItem_eh_newrecord(object sender, EventArgs e)
        {
            // aggiorno i movimenti
            mod_MovMag2Int.doUpdate();
        } // fine sub
    }
}
