/*
 * Shows a grid of plant openings and translates its sortable column headers after each bind, but
 * only when the grid has rows.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using SteamWare;

using static SteamWare.user_std;

public partial class mod_aperturaImpianti : ApplicationUserControl
{
    protected void grView_DataBound(object sender, EventArgs e) {
        if (0 < grView.Rows.Count) {
            LinkButton tmpC;
            foreach (TableCell h in grView.HeaderRow.Cells) {
                try {
                    // Cells with no LinkButton as their first control throw here and keep their
                    // text.
                    tmpC = (LinkButton)h.Controls[0];
                    tmpC.Text = traduci(tmpC.Text);
                } catch { }
            }

        }
    }
}
