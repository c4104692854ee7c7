public partial class MasterAjax
{
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::AjaxControlToolkit.ToolkitScriptManager sm;
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::mod_menuTop Mod_menuTop1;
    protected global::System.Web.UI.UpdatePanel UpdatePanel2;
    protected global::mod_menuSx Mod_menuSx1;
    protected global::System.Web.UI.UpdatePanel updPanelPagina;
    protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;
    protected global::mod_menuBottom Mod_menuBottom1;
}
