/*
 * Shows machine families in grView and lets the user select, reset or add one, raising
 * eh_selezioneValore or eh_resetSelezione so a host control can react. The host reads the selected
 * row's key through idxFamMacc_sel. isDeletable allows deletion only when the user can write, the
 * allowDelete setting is on and no machine is linked to the family.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

using SteamWare;
using SteamWare.memLayer;
using static SteamWare.logger;

public partial class mod_elFamMacch : SteamWare.ApplicationUserControl {
    public event System.EventHandler eh_selezioneValore;
    public event System.EventHandler eh_resetSelezione;
    protected void grView_DataBound(object sender, EventArgs e) {
        if (grView.Rows.Count > 0) {
            foreach (TableCell cell in grView.HeaderRow.Cells) {
                try {
                    // A header cell whose first control is not a LinkButton, or that has no
                    // control at all, throws here; the empty catch then leaves its text unchanged.
                    LinkButton btn = ((LinkButton)(cell.Controls[0]));
                    btn.Text = traduci(btn.Text);
                } catch {

                }
            }

            // Adds the rows on the current page to full pages for the others. For example, 7 rows
            // with PageSize 10 and PageCount 3 gives 7 + 20 = 27, which is exact only when the
            // last page is the one shown.
            int totRecords = grView.Rows.Count + (grView.PageSize * (grView.PageCount - 1));
            lblNumRec.Text = string.Format("{0} records of ~ {1}", grView.Rows.Count, totRecords);
        } else {
            lblNumRec.Text = "";
        }
    }

    protected void btnReset_Click(object sender, EventArgs e) {
        resetSelezione();
    }

    public void resetSelezione() {
        // The selection is cleared and the grid rebound before listeners are told, so they see the
        // cleared state.
        grView.SelectedIndex = -1;
        grView.DataBind();
        if (eh_resetSelezione != null) {
            eh_resetSelezione(this, new EventArgs());
        }
    }

    protected void grView_RowEditing(object sender, GridViewEditEventArgs e) {
        // Editing a row also selects it, so idxFamMacc_sel returns the row being edited.
        grView.SelectedIndex = e.NewEditIndex;
    }

    protected void btnNewFromEmpty_Click(object sender, EventArgs e) {
        // Clears any selection, inserts a row with the configured newFamMacchina string, then
        // rebinds so the new row shows.
        resetSelezione();
        GIM_data.DS_applicazioneTableAdapters.AnagFamMacchineTableAdapter ta = new GIM_data.DS_applicazioneTableAdapters.AnagFamMacchineTableAdapter();
        ta.Insert(memLayer.ML.confReadString("newFamMacchina"));
        grView.DataBind();
    }

    protected void grView_SelectedIndexChanged(object sender, EventArgs e) {
        if (eh_selezioneValore != null) {
            eh_selezioneValore(this, new EventArgs());
        }
    }

    public int idxFamMacc_sel {
        get {
            // Stays -1 when nothing is selected; otherwise it is the selected row's DataKey
            // converted to int.
            int retval = -1;
            if (grView.SelectedIndex != -1) {
                retval = Convert.ToInt32(grView.SelectedValue);
            }
            return retval;
        }
        
    }

    protected void ods_Updated(object sender, ObjectDataSourceStatusEventArgs e) {
        grView.SelectedIndex = -1;
        grView.DataBind();
    }

    public bool isDeletable(object idx) {
        // Starts from isWritable and is reset to false, so it becomes true only if allowDelete is
        // set and getByFam returns no machine for idx.
        bool retval = isWritable();
        if (retval) {
            retval = false;
            if (memLayer.ML.confReadBool("allowDelete")) {
                // verifica se nessuna macchina ha l'idx impostato (altrimenti NON si può cancellare)
                DataTable dtMachines = TA_app.obj.taMacc2Fam.getByFam(Convert.ToInt32(idx));
                if (dtMachines.Rows.Count == 0) {
                    retval = true;
                }
            }
        }
        return retval;
    }

    public void doUpdate() {
        grView.DataBind();
    }
}
