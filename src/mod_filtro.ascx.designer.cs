public partial class mod_filtro
{
    protected global::System.Web.UI.WebControls.CheckBox chkFilt;
    protected global::System.Web.UI.WebControls.DropDownList dlFilt;
    protected global::System.Web.UI.WebControls.Label where;
}
