/*
 * Like the simple master page, it has no menu handlers and only sets the page title from
 * _titoloPagina on each load.
 */
using System;
using SteamWare.memLayer;
/// <summary>
/// Master Page generica
/// </summary>
public partial class AjaxSimpleUpload : System.Web.UI.MasterPage
{
    #region gestione eventi di pagina

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        Page.Title = ML.confReadString("_titoloPagina");
    }
    #endregion
  
}
