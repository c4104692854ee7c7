/*
 * Plant page. Selecting a plant in mod_impianti shows mod_macchine limited to that plant and
 * refreshes it; resetting the selection hides it. Handlers are attached on each load and removed
 * on unload.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SteamWare.memLayer;

public class impianti : SteamWare.UserPage
{

    /// <summary>
    /// Modulo impianti
    /// </summary>
    protected mod_impianti mod_impianti1;
    /// <summary>
    /// Modulo Macchine di Impiano
    /// </summary>
    protected mod_macchine mod_macchine1;
    protected mod_fixCal mod_fixCal1;


    protected void Page_Load(object sender, EventArgs e)
    {

        // aggancia l'eh di selezione valore
        mod_impianti1.eh_selValore += new EventHandler(mod_impianti1_eh_selValore);
        mod_impianti1.eh_resetSelezione += new EventHandler(mod_impianti1_eh_resetSelezione);

        // forza la vista ridotta: solo le macchine dell'impianto selezionato
        mod_macchine1.vistaModulo = SteamWare.tipoVistaMod.VistaRidotta;
    }

    void mod_impianti1_eh_resetSelezione(object sender, EventArgs e)
    {
        mod_macchine1.Visible = false;
    }


    void mod_impianti1_eh_selValore(object sender, EventArgs e)
    {
        mod_macchine1.Visible = true;
        // The selected plant id is read from the session key idxImpianto_sel when the event fires,
        // and is handed to the machines control before it is refreshed.
        mod_macchine1.idxImpiantoSel = ML.IntSessionObj("idxImpianto_sel");
        mod_macchine1.doUpdate();
    }

    // rimuove eventi associati
    protected override void OnUnload(EventArgs e)
    {
        base.OnUnload(e);
        mod_impianti1.eh_selValore -= new System.EventHandler(mod_impianti1_eh_selValore);
        mod_impianti1.eh_resetSelezione -= new System.EventHandler(mod_impianti1_eh_resetSelezione);
    }
}
