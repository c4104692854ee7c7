/*
 * Master page with the same title setting and top-menu wiring as the others. It declares the
 * title-and-search and search modules but attaches no handlers to them, so their events are not
 * relayed from here.
 */
using System;
using SteamWare.memLayer;

/// <summary>
/// Master Page generica
/// </summary>
public partial class AjaxSearchEmpty : System.Web.UI.MasterPage
{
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
    }

  

    #region gestione eventi agganciati a MainMenuTop
    void Mod_menuTop1_eh_reqUpdateMenu(object sender, EventArgs e)
    {
        Mod_menuSx1.forzaUpdateMenu();
    }

    void Mod_menuTop1_eh_toggleMenuSx(object sender, EventArgs e)
    {
        // This toggles rather than sets, so each top-menu click flips the left menu between shown
        // and hidden.
        Mod_menuSx1.Visible = !Mod_menuSx1.Visible;
    }
    #endregion

    protected override void OnUnload(EventArgs e)
    {
        base.OnUnload(e);
        // Removal matches the handler added in OnInit because delegates to the same method on the
        // same instance compare equal.
        Mod_menuTop1.eh_toggleMenuSx -= new System.EventHandler(this.Mod_menuTop1_eh_toggleMenuSx);
        Mod_menuTop1.eh_reqUpdateMenu -= new System.EventHandler(this.Mod_menuTop1_eh_reqUpdateMenu);
    }
    #endregion

}
