public partial class AjaxSimple
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::AjaxControlToolkit.ToolkitScriptManager ToolkitScriptManager1;
    protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;
    protected global::mod_menuBottom Mod_menuBottom1;
}
