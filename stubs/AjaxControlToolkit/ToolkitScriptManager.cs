// Stand-in for the AJAX control toolkit's script manager: the framework's ScriptManager as it is
// (Mono serves its scripts); the other controls of this stand-in need no script library of their own.
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class ToolkitScriptManager : ScriptManager
    {
    }
}
