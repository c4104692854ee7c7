/*
 * Manages the closure calendar: a grid of dates with descriptions, plus a panel that inserts a
 * whole range of days at once. Single days are added as today with a configured description.
 * Ranges are parsed with the configured date format and culture, and one record is inserted per
 * day. Every insert rebinds the grid. Clearing the selection raises eh_resetSelezione for
 * listeners.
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
using GIM_data.DS_applicazioneTableAdapters;
using SteamWare.memLayer;

public partial class mod_calChiusura : ApplicationUserControl
{
    public event EventHandler eh_resetSelezione;
    protected override void Page_Load(object sender, EventArgs e) {
        base.Page_Load(sender, e);
        if (!this.Page.IsPostBack) {
            // Page size, labels and calendar formats are set only on the first request, and view
            // state keeps them on postbacks.
            grView.PageSize = _righeDataGridMed;
            this.btnShowInsPeriodo.Text = this.traduci("btnShowInsPeriodo");
            this.btnInsPeriodo.Text = this.traduci("btnInsPeriodo");
            this.lblDataFrom.Text = this.traduci("lblDataFrom");
            this.lblDataTo.Text = this.traduci("lblDataTo");
            this.lblDescrizione.Text = this.traduci("lblDescrizione");
            // Both pickers use the same configured format that btnInsPeriodo_Click parses with, so
            // picked dates convert back correctly.
            this.CalendarExtender2.Format = ML.CRS("ddMMyyyy");
            this.CalendarExtender3.Format = ML.CRS("ddMMyyyy");

        }
    }
    protected void btnNewFromEmpty_Click(object sender, EventArgs e) {
        this.resetSelezione();
        // A new entry always starts with today's date at midnight.
        TA_app.obj.taCalFF.Insert(DateTime.Now.Date, ML.confReadString("newCalFF"));
        grView.DataBind();
    }
    public void resetSelezione() {
        grView.SelectedIndex = -1;
        grView.DataBind();
        // The event is raised only when a handler is attached.
        if (this.eh_resetSelezione != null) {//protegge in caso di evento non agganciato...
            this.eh_resetSelezione(this, new EventArgs());
        }
    }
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
                    tmpC = (LinkButton)testa.Controls[0];
                    tmpC.Text = traduci(tmpC.Text);
                } catch { }
            }
            // This is approximate: rows on this page plus full pages for the rest. It is exact
            // only on the last page.
            int tmpMax = grView.Rows.Count + grView.PageSize * (grView.PageCount - 1);
            lblNumRec.Text = String.Format("{0} records of ~ {1}", grView.Rows.Count, tmpMax);
        } else {
            lblNumRec.Text = "";
        }
    }
    protected void btnShowInsPeriodo_Click(object sender, EventArgs e) {
        // The panel is toggled, and the button caption switches between the show and hide texts.
        this.pnlInsPeriodo.Visible = !this.pnlInsPeriodo.Visible;
        if (this.pnlInsPeriodo.Visible) {
            this.btnShowInsPeriodo.Text = traduci("btnHideInsPeriodo");
        } else {
            this.btnShowInsPeriodo.Text = traduci("btnShowInsPeriodo");
        }
    }
    protected void btnInsPeriodo_Click(object sender, EventArgs e) {
        DateTime inizio = WebGimUtils.convDate(txtDataFrom.Text, ML.CRS("ddMMyyyy"), ML.CRS("culture"));
        DateTime fine = WebGimUtils.convDate(txtDataTo.Text, ML.CRS("ddMMyyyy"), ML.CRS("culture"));
        // Both ends are included: the same date in both boxes inserts one day, and a three-day
        // span inserts three rows. If the end comes before the start, a warning is shown and
        // nothing is inserted.
        if (fine.CompareTo(inizio) >= 0) {
            for (DateTime work = inizio; fine.CompareTo(work) >= 0; work = work.AddDays(1)) {
                TA_app.obj.taCalFF.Insert(work, txtDescrizione.Text);
            }
            this.grView.DataBind();
            // After a successful insert, the panel is closed and the button caption is restored.
            this.pnlInsPeriodo.Visible = false;
            this.btnShowInsPeriodo.Text = this.traduci("btnShowInsPeriodo");
            this.lblWarning.Visible = false;
        } else {
            this.lblWarning.Visible = true;
            this.lblWarning.Text = this.traduci("OrdineDateErrato");
        }
    }
}
