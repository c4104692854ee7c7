/*
 * Page around the intervention detail control. When that control raises eh_chiudi, the page
 * redirects to elencoRichieste.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public class dettaglioIntervento : SteamWare.UserPage
{
    protected mod_dettaglioIntervento mod_dettaglioIntervento1;
    protected mod_fixCal mod_fixCal1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The handler is attached on every load, because event subscriptions are not kept across
        // requests.
        mod_dettaglioIntervento1.eh_chiudi += new EventHandler(mod_dettaglioIntervento1_eh_chiudi);
    }

    void mod_dettaglioIntervento1_eh_chiudi(object sender, EventArgs e)
    {
        this.Response.Redirect("elencoRichieste.aspx");
    }
}
