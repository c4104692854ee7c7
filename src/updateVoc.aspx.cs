/*
 * Clears the translation vocabulary, then sends the user back to the previous page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SteamWare;
using SteamWare.DataWrap;
using SteamWare.memLayer;

public class UpdateVoc : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        DW.resetVocabolario();

        // If the previous page is this page, redirecting to it would loop, so ~/Default is used
        // instead.
        if (user_std.pagPrecedente == user_std.pagCorrente)
        {
            user_std.pagPrecedente = "~/Default";
        }
        Response.Redirect(user_std.pagPrecedente);

    }
}
