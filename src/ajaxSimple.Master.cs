/*
 * Minimal master page with no menu wiring; on each load it only sets the page title from the
 * _titoloPagina key.
 */
using System;
using SteamWare.memLayer;
/// <summary>
/// Master Page generica
/// </summary>
public partial class AjaxSimple : System.Web.UI.MasterPage
{
    
    #region gestione eventi di pagina

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        Page.Title = ML.confReadString("_titoloPagina");
    }
    #endregion
}
