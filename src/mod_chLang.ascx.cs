/*
 * Lets the user pick the interface language from a data list. A pick stores the language in the
 * user session, sets the doUpdateNow session flag, reloads the site map and redirects to the
 * current page, so everything renders again in the new language.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using SteamWare;

using static SteamWare.user_std;
using SteamWare.memLayer;

public partial class mod_chLang : ApplicationUserControl
{

    protected void dataListLingue_SelectedIndexChanged(object sender, EventArgs e) {
        UtSn.lingua = dataListLingue.SelectedValue.ToString();
        ML.setSessionVal("doUpdateNow", "true");
        UtSn.ricaricaMappaSito();
        // The redirect ends the request, so nothing after it runs.
        Response.Redirect(_paginaCorrente);
    }

    protected override void traduciObj() {
        lblScegli.Text = traduci("scegliLingua");
    }
    /// <summary>
    /// Builds list entries such as "en - English" from the short and long names.
    /// </summary>
    public string formattaLingua(object breve, object lungo) {
        return string.Format("{0} - {1}", breve, lungo);
    }
}
