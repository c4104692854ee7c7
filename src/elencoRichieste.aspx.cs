/*
 * Request list page. It refreshes the list control when the filter control or the master page's
 * search raises its event, and opens dettaglioIntervento.aspx when the list raises a selection.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public class elencoRichieste : SteamWare.UserPage
{

    protected WebUserControls_mod_filtraMtzProg mod_filtraMtzProg;
    protected mod_elencoRichieste mod_elencoRichieste1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // All three handlers are attached on every load, before control events are raised later in
        // the request. The master page must be an AjaxSearch, otherwise the cast throws
        // InvalidCastException.
        this.mod_filtraMtzProg.eh_newFiltroSel += new EventHandler(this.mod_filtraMtzProg_eh_newFiltroSel);
        this.mod_elencoRichieste1.eh_selValore += new System.EventHandler(mod_elencoRichieste1_eh_selValore);
        ((AjaxSearch)this.Master).eh_Search_Submit += new EventHandler(this.elencoRichieste_eh_Search_Submit);
    }

    private void mod_filtraMtzProg_eh_newFiltroSel(object sender, EventArgs e)
    {
        mod_elencoRichieste1.doUpdate();
    }

    private void elencoRichieste_eh_Search_Submit(object sender, EventArgs e)
    {
        mod_elencoRichieste1.doUpdate();
    }

    void mod_elencoRichieste1_eh_selValore(object sender, EventArgs e)
    {
        this.Response.Redirect("dettaglioIntervento.aspx");
    }

}
