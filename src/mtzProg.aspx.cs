/*
 * Scheduled maintenance page that links a filter, a list, a detail form and a pending-deadlines
 * control through their events. A filter change refreshes the list and the pending control, and a
 * finished list update refreshes the pending control. A new-request event toggles the detail form,
 * and a completed insertion hides it again. Tab headers are translated on every load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SteamWare;


public class mtzProg : System.Web.UI.Page
{
    protected WebUserControls_mod_filtraMtzProg mod_filtraMtzProg1;
    protected AjaxControlToolkit.TabContainer TabContainer1;
    protected AjaxControlToolkit.TabPanel TabProgrammaMtz;
    protected mod_dettMtzProg mod_dettMtzProg1;
    protected mod_elencoMtzProg mod_elencoMtzProg1;
    protected mod_fixCal mod_fixCal1;
    protected AjaxControlToolkit.TabPanel TabScadenzeMtz;
    protected mod_mtzPrevPending mod_mtzPrevPending1;

    /// <summary>
    /// All four handlers are attached on every load, before control events are raised later in the
    /// request.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        mod_elencoMtzProg1.eh_newReq += new EventHandler(mod_elencoMtzProg1_eh_newReq);
        mod_elencoMtzProg1.eh_updateDone += new System.EventHandler(mod_elencoMtzProg1_eh_updateDone);
        mod_dettMtzProg1.eh_newInserted += new EventHandler(mod_dettMtzProg1_eh_newInserted);
        mod_filtraMtzProg1.eh_newFiltroSel += new EventHandler(mod_filtraMtzProg1_eh_newFiltroSel);
        this.traduciObj();
    }

    void mod_elencoMtzProg1_eh_updateDone(object sender, EventArgs e)
    {
        mod_mtzPrevPending1.doUpdate();
    }

    private void mod_filtraMtzProg1_eh_newFiltroSel(object sender, EventArgs e)
    {
        mod_elencoMtzProg1.doUpdate();
        mod_mtzPrevPending1.doUpdate();
    }


    /// <summary>
    /// Each tab is found by its ID inside TabContainer1, and its header is set from the vocabulary
    /// entry with the same name.
    /// </summary>
    private void traduciObj()
    {
        ((AjaxControlToolkit.TabPanel)(TabContainer1.FindControl("TabProgrammaMtz"))).HeaderText = traduci("TabProgrammaMtz");
        ((AjaxControlToolkit.TabPanel)(TabContainer1.FindControl("TabScadenzeMtz"))).HeaderText = traduci("TabScadenzeMtz");
    }

    public string traduci(object lemma)
    {
        return SteamWare.user_std.UtSn.Traduci(lemma.ToString());
    }

    /// <summary>
    /// After a new schedule is saved, the form is hidden, the list leaves insert mode and the list
    /// is refreshed.
    /// </summary>
    void mod_dettMtzProg1_eh_newInserted(object sender, EventArgs e)
    {
        mod_dettMtzProg1.Visible = false;
        mod_elencoMtzProg1.modoInsertMtzPrg = false;
        mod_elencoMtzProg1.doUpdate();
        
    }

    void mod_elencoMtzProg1_eh_newReq(object sender, EventArgs e)
    {
        // Each eh_newReq flips the form's visibility, so a second request hides the form again.
        this.mod_dettMtzProg1.Visible = !this.mod_dettMtzProg1.Visible;
    }
}
