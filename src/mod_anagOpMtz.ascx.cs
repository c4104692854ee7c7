/*
 * Lists maintenance operators in a paged grid, translates its headers and shows an approximate
 * record count. A new operator is added with the placeholder code "9999" and with the values
 * configured under newCognome and newNome. Adding first clears the selection and raises
 * eh_resetSelezione, then rebinds. isEditable combines the user's write right with a check against
 * the configured defaultMatr, so that record stays read-only.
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
using System.Data.SqlClient;
using GIM_data.DS_applicazioneTableAdapters;
using DS_applicazioneTableAdapters = GIM_data.DS_applicazioneTableAdapters;
using SteamWare.memLayer;

public partial class mod_anagOpMtz : ApplicationUserControl
{
    /// <summary>
    /// Raised after the selection is cleared, so a host can reset views that depend on the selected
    /// operator.
    /// </summary>
    public event EventHandler eh_resetSelezione;
    /// <summary>
    /// trasla i lemmi iniziali
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void grView_DataBound(object sender, EventArgs e) {
        if (grView.Rows.Count > 0) {
            LinkButton tmpC;
            foreach (TableCell testa in grView.HeaderRow.Cells) {
                try {
                    // Header cells without a LinkButton as their first control throw and are
                    // skipped silently.
                    tmpC = (LinkButton)testa.Controls[0];
                    tmpC.Text = traduci(tmpC.Text);
                } catch { }
            }
            // The estimate adds the rows on the current page to full pages for all the others.
            // With PageSize 20, PageCount 2 and 20 rows shown, it gives 40.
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
        // The event is raised only when a handler is attached.
        if (this.eh_resetSelezione != null) {//protegge in caso di evento non agganciato...
            this.eh_resetSelezione(this, new EventArgs());
        }
    }

    protected void grView_RowEditing(object sender, GridViewEditEventArgs e) {
        grView.SelectedIndex = e.NewEditIndex;
    }
    // insertNew
    protected void btnNewFromEmpty_Click(object sender, EventArgs e) {
        this.resetSelezione();
        // Rows are inserted directly through the table adapter, and the grid only shows them after
        // the DataBind below.
        DS_applicazioneTableAdapters.AnagrOperMtzTableAdapter taNew = new DS_applicazioneTableAdapters.AnagrOperMtzTableAdapter();
        taNew.Insert("9999", ML.confReadString("newCognome"), ML.confReadString("newNome"));
        grView.DataBind();
    }
    /// <summary>
    /// ritorna se il dato associato (matricola) sia editabile 
    /// </summary>
    /// <param name="matricola"></param>
    /// <returns>
    ///  TRUE se scrivibile
    ///  FALSE se readonly
    /// </returns>
    public bool isEditable(object matricola) {
        // Returns false at once for users without write rights. Otherwise a value equal to the
        // configured defaultMatr string is read-only. matricola must not be null, because ToString
        // is called on it.
        bool editabile = this.isWritable();
        if (editabile) {
            editabile = ML.confReadString("defaultMatr") != matricola.ToString();
        }
        return editabile;

    }
}
