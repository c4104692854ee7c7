/*
 * Lists the fault-area master records in a paged grid and lets the user add one with a configured
 * default name. The grid's header texts are translated on every bind, and a record count is shown.
 * Adding first clears the selection, which raises eh_resetSelezione for any subscriber, then
 * inserts the row and rebinds so it appears.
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
using System.Data.SqlTypes;

using static SteamWare.user_std;
using GIM_data;
using DS_applicazioneTableAdapters = GIM_data.DS_applicazioneTableAdapters;
using System.Data.SqlClient;
using GIM_data.DS_applicazioneTableAdapters;
using SteamWare.memLayer;

public partial class mod_anagAmbitiGuasto : ApplicationUserControl
{
    /// <summary>
    /// Raised after the grid selection is cleared, so a host page can reset whatever it shows for
    /// the selected row.
    /// </summary>
    public event EventHandler eh_resetSelezione;
    /// <summary>
    /// trasla i lemmi iniziali
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void grView_DataBound(object sender, EventArgs e) {
        // Header text is only touched when the grid has rows.
        if (grView.Rows.Count > 0) {
            LinkButton tmpC;
            foreach (TableCell testa in grView.HeaderRow.Cells) {
                try {
                    // Columns whose header holds no LinkButton, or no control at all, throw here
                    // and are skipped, so their text stays untranslated.
                    tmpC = (LinkButton)testa.Controls[0];
                    tmpC.Text = traduci(tmpC.Text);
                } catch { }
            }
            // This is only an estimate, because Rows.Count counts the current page only. With
            // PageSize 10 and PageCount 3, a full page gives 10 + 10*2 = 30. On a last page
            // holding 4 rows it gives 4 + 20 = 24, which is exact.
            int tmpMax = grView.Rows.Count + grView.PageSize * (grView.PageCount - 1);
            lblNumRec.Text = String.Format("{0} records of ~ {1}", grView.Rows.Count, tmpMax);
        } else {
            lblNumRec.Text = "";
        }
    }

    // operazioni
    protected void btnReset_Click(object sender, EventArgs e) {
        resetSelezione();
    }
    public void resetSelezione() {
        grView.SelectedIndex = -1;
        grView.DataBind();
        // The event is raised only when a handler is attached, which avoids a
        // NullReferenceException.
        if (this.eh_resetSelezione != null) {//protegge in caso di evento non agganciato...
            this.eh_resetSelezione(this, new EventArgs());
        }
    }

    protected void grView_RowEditing(object sender, GridViewEditEventArgs e) {
        // Makes the row being edited also the selected row.
        grView.SelectedIndex = e.NewEditIndex;
    }
    // insertNew
    protected void btnNewFromEmpty_Click(object sender, EventArgs e) {
        // Clearing comes first, so listeners reset before the new row exists.
        this.resetSelezione();
        DS_applicazioneTableAdapters.AnagAmbitoGuastoTableAdapter taNew = new DS_applicazioneTableAdapters.AnagAmbitoGuastoTableAdapter();
        taNew.Insert(ML.confReadString("newAmbitoGuasto"));
        grView.DataBind();
    }

}
