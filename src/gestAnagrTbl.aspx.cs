/*
 * Page code-behind with an empty Page_Load; this class declares no logic, controls or fields of
 * its own.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

using Microsoft.Win32;
/// <summary>
/// componente di gestione tabella anagrafiche
/// 
/// </summary>
public class gestAnagrTbl : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
