/*
 * Master page that sets each page's title and links the top menu control to the left menu. OnInit
 * subscribes two handlers, one toggling the left menu's visibility and one forcing it to refresh,
 * and OnUnload removes both.
 */
using System;
using SteamWare.memLayer;

/// <summary>
/// Master Page generica
/// </summary>
public partial class Ajax : System.Web.UI.MasterPage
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

    void Mod_menuTop1_eh_reqUpdateMenu(object sender, EventArgs e)
    {
        Mod_menuSx1.forzaUpdateMenu();
    }

    void Mod_menuTop1_eh_toggleMenuSx(object sender, EventArgs e)
    {
        // Flipping the flag means two top-menu clicks restore the starting state; sxMenuVisible
        // reads and writes this same flag.
        Mod_menuSx1.Visible = !Mod_menuSx1.Visible;
    }

    protected override void OnUnload(EventArgs e)
    {
        base.OnUnload(e);
        // A new delegate for the same method on the same instance compares equal to the one added
        // in OnInit, so this removes it.
        Mod_menuTop1.eh_toggleMenuSx -= new System.EventHandler(this.Mod_menuTop1_eh_toggleMenuSx);
        Mod_menuTop1.eh_reqUpdateMenu -= new System.EventHandler(this.Mod_menuTop1_eh_reqUpdateMenu);
    }
    #endregion

    //proprieta' pubbliche
    public Boolean sxMenuVisible
    {
        get { return Mod_menuSx1.Visible; }
        set { Mod_menuSx1.Visible = value; }
    }
}
