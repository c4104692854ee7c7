/*
 * Master page with the same title setting and top-menu wiring as the generic one, plus a search
 * relay. When the search module raises its new-search event, this page raises eh_Search_Submit
 * with itself as sender, so content pages can subscribe on the master instead of the module.
 */
using System;
using SteamWare.memLayer;
/// <summary>
/// Master Page generica
/// </summary>
public partial class AjaxSearch : System.Web.UI.MasterPage
{
    #region dichiarazioni eventi

    /// <summary>
    /// Raised once for each new search reported by the search module; null while no content page
    /// has subscribed.
    /// </summary>
    public event EventHandler eh_Search_Submit;
    #endregion

    #region gestione eventi di pagina

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        Page.Title = ML.confReadString("_titoloPagina");
    }

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        Mod_menuTop1.eh_toggleMenuSx += new System.EventHandler(this.Mod_menuTop1_eh_toggleMenuSx);
        Mod_menuTop1.eh_reqUpdateMenu += new System.EventHandler(this.Mod_menuTop1_eh_reqUpdateMenu);
        Mod_ricercaGenerica1.eh_nuovaRicerca += new System.EventHandler(this.Mod_ricercaGenerica1_eh_nuovaRicerca);
    }


 
    /// gestione eventi agganciati a modulo ricerca
    /// 
    public void Mod_ricercaGenerica1_eh_nuovaRicerca(object sender, EventArgs e)
    {
        // With no subscribers the event is null and invoking it would throw, so the call is
        // skipped.
        if (eh_Search_Submit != null)
        {
            // The sender is this master page, not the search module, and the arguments carry no
            // data.
            eh_Search_Submit(this, new EventArgs());
        }

    }

    #region gestione eventi agganciati a MainMenuTop
    void Mod_menuTop1_eh_reqUpdateMenu(object sender, EventArgs e)
    {
        Mod_menuSx1.forzaUpdateMenu();
    }

    void Mod_menuTop1_eh_toggleMenuSx(object sender, EventArgs e)
    {
        Mod_menuSx1.Visible = !Mod_menuSx1.Visible;
    }
    #endregion

    protected override void OnUnload(EventArgs e)
    {
        base.OnUnload(e);
        Mod_menuTop1.eh_toggleMenuSx -= new System.EventHandler(this.Mod_menuTop1_eh_toggleMenuSx);
        Mod_menuTop1.eh_reqUpdateMenu -= new System.EventHandler(this.Mod_menuTop1_eh_reqUpdateMenu);
    }
    #endregion
}
