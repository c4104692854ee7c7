/*
 * Master page matching the generic one. It sets the title from the _titoloPagina key on load,
 * hooks the top menu's toggle and update events to the left menu in OnInit and unhooks them in
 * OnUnload, and exposes the left menu's visibility to content pages.
 */
using System;
using SteamWare.memLayer;

/// <summary>
/// Master Page generica
/// </summary>
public partial class MasterAjax : System.Web.UI.MasterPage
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
        Mod_menuSx1.Visible = !Mod_menuSx1.Visible;
    }

    protected override void OnUnload(EventArgs e)
    {
        base.OnUnload(e);
        Mod_menuTop1.eh_toggleMenuSx -= new System.EventHandler(this.Mod_menuTop1_eh_toggleMenuSx);
        Mod_menuTop1.eh_reqUpdateMenu -= new System.EventHandler(this.Mod_menuTop1_eh_reqUpdateMenu);
    }
    #endregion

    
    
    //proprieta' pubbliche
    public Boolean sxMenuVisible
    {
        // Reads the left menu's Visible flag directly, so it reflects any toggle already made from
        // the top menu during the same request.
        get { return Mod_menuSx1.Visible; }
        set { Mod_menuSx1.Visible = value; }

    }
    
    
    
}
