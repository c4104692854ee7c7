/*
 * Lists the machines linked to one family. The host sets the family index through idxFamMacchSel,
 * and it is kept as the text of lblFamMacc. After the data source deletes a row, the control
 * raises eh_delValore so the host can refresh.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using SteamWare.memLayer;
using static SteamWare.logger;

public partial class mod_elMacch2Fam : SteamWare.ApplicationUserControl {
    public event System.EventHandler eh_delValore;

    protected void grView_DataBound(object sender, EventArgs e) {
        if (grView.Rows.Count > 0) {
            foreach (TableCell cell in grView.HeaderRow.Cells) {
                try {
                    LinkButton btn = ((LinkButton)(cell.Controls[0]));
                    btn.Text = traduci(btn.Text);
                } catch {

                }
            }

            // Same estimate as the family list: the rows shown plus PageSize for each earlier
            // page.
            int totRecords = grView.Rows.Count + (grView.PageSize * (grView.PageCount - 1));
            lblNumRec.Text = string.Format("{0} records of ~ {1}", grView.Rows.Count, totRecords);
        } else {
            lblNumRec.Text = "";
        }
    }

    public int idxFamMacchSel {
        get {
            // Throws FormatException when the label text is not an integer, for example while it
            // is still empty.
            return Convert.ToInt32(lblFamMacc.Text);
        }
        set {
            lblFamMacc.Text = value.ToString();
        }
    }

    protected void ods_Deleted(object sender, ObjectDataSourceStatusEventArgs e) {
        if (eh_delValore != null) {
            eh_delValore(this, new EventArgs());
        }
    }

    public void doUpdate() {
        grView.DataBind();
    }
}
