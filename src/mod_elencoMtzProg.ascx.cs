/*
 * Lists v_mtzProgExp jobs in grView. A text filter is always applied to the ObjectDataSource, and
 * type, plant and machine conditions are added when those session values exist. The selected job
 * key is stored under _idxGridView plus "_sel", and any row matching the value under _idxGridView
 * is preselected while binding. btnShowNew toggles a stored insert-mode flag and tells the host
 * through eh_newReq. The mass-edit panel writes the ticked fields to every ticked row and then
 * raises eh_updateDone. Most actions end in doUpdate, which refreshes labels, the edit buttons and
 * the filter, then rebinds the grid.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

using GIM_data;
using SteamWare;
using SteamWare.memLayer;
using static SteamWare.logger;

public partial class mod_elencoMtzProg : SteamWare.ApplicationUserControl {
    /// <summary>
    /// Key whose stored value marks the row to preselect; the user's selection is written under
    /// this key plus "_sel".
    /// </summary>
    protected string _idxGridView;
    public event System.EventHandler eh_newReq;
    public event System.EventHandler eh_resetSelezione;

    public event System.EventHandler eh_selValore;

    public event System.EventHandler eh_updateDone;

    #region privates/protected

    protected override void traduciObj() {
        base.traduciObj();

        btnShowNew.Text = traduci("btnShowNew");
        btnMassEdit.Text = traduci("btnMassEditShow");
        btnEditCancel.Text = traduci("btnEditCancel");
        btnEditConfirm.Text = traduci("btnEditConfirm");

        chkInizioMtzPro.Text = traduci("chkInizioMtzPro");
        chkPrior.Text = traduci("chkPrior");
        chkSetFermo.Text = traduci("chkSetFermo");
        chkImpFermo.Text = traduci("chkImpFermo");
        chkTipoGuasto.Text = traduci("chkTipoGuasto");
        chkFreq.Text = traduci("lblFreq");
        chkCadenza.Text = traduci("lblCadenza");
        chkDescrMtzPro.Text = traduci("chkDescrMtzPro");
        lblIstrMtzPrg.Text = traduci("lblIstrMtzPrg");
    }

    protected void btnShowNew_Click(object sender, EventArgs e) {
        // Flips the stored flag first, so doUpdate gives btnShowNew the label for the new mode
        // before eh_newReq is raised.
        modoInsertMtzPrg = !modoInsertMtzPrg;
        doUpdate();
        if (eh_newReq != null) {
            eh_newReq(this, new EventArgs());
        }
    }

    public void doUpdate() {
        if (modoInsertMtzPrg) btnShowNew.Text = traduci("btnHideNew");
        else btnShowNew.Text = traduci("btnShowNew");

        // The edit buttons and the filter are refreshed before DataBind, so the grid binds with
        // the current filter expression.
        setBtnEdit();
        checkFixOds();

        grView.DataBind();
    }

    protected void btnReset_Click(object sender, EventArgs e) {
        resetSelezione();
    }

    protected void grView_SelectedIndexChanged(object sender, EventArgs e) {
        // The DataKey is stored before eh_selValore is raised, so listeners can read the new
        // selection under the "_sel" key.
        memLayer.ML.setSessionVal(string.Format("{0}_sel", _idxGridView), grView.SelectedValue);
        if (eh_selValore != null) {
            eh_selValore(this, new EventArgs());
        }
    }

    public void resetSelezione() {
        memLayer.ML.emptySessionVal(string.Format("{0}_sel", _idxGridView));
        grView.SelectedIndex = -1;
        grView.DataBind();
        // Also hides any warning left by a previous mass edit.
        lblWarning.Visible = false;
        if (eh_resetSelezione != null) {
            eh_resetSelezione(this, new EventArgs());
        }
    }

    /// <summary>
    /// Cuts text longer than maxChar and appends "...", so "abcdefgh" with 5 gives "abcde..."; text
    /// of that length or shorter is returned whole. A null _testo throws on ToString.
    /// </summary>
    public string trimmaTesto(object _testo, object _maxChar) {
        string retval = "";
        string myTesto = _testo.ToString();
        int maxChar = Convert.ToInt32(_maxChar);
        if (myTesto.Length <= maxChar) {
            retval = myTesto;
        } else {
            retval = string.Format("{0}...", myTesto.Substring(0, maxChar));
        }
        return retval;
    }

    protected void grView_DataBound(object sender, EventArgs e) {
        if (grView.Rows.Count > 0) {
            foreach (TableCell cell in grView.HeaderRow.Cells) {
                try {
                    LinkButton btn = ((LinkButton)(cell.Controls[0]));
                    btn.Text = traduci(btn.Text);
                } catch {

                }
            }

            int totRecords = grView.Rows.Count + (grView.PageSize * (grView.PageCount - 1));
            lblNumRec.Text = string.Format("{0} records of ~ {1}", grView.Rows.Count, totRecords);
        } else {
            lblNumRec.Text = "";
        }
    }

    protected void grView_RowDataBound(object sender, GridViewRowEventArgs e) {
        if (e.Row.RowType == DataControlRowType.DataRow) {

            // The cast requires the data source to yield v_mtzProgExp rows; any other row type
            // throws InvalidCastException here.
            DS_applicazione.v_mtzProgExpRow data = (DS_applicazione.v_mtzProgExpRow)((DataRowView)e.Row.DataItem).Row;
            int idxMtzPrev = Convert.ToInt32(data.idxIntPro);
            // fix riga corrente se selezionata

            if (memLayer.ML.StringSessionObj(_idxGridView) == idxMtzPrev.ToString()) {
                grView.SelectedIndex = e.Row.RowIndex;
                memLayer.ML.setSessionVal(string.Format("{0}_sel",_idxGridView), memLayer.ML.StringSessionObj(_idxGridView));
                
                if (eh_selValore != null) {
                    eh_selValore(this, new EventArgs());
                }
            }
        }
    }

    protected void grView_RowUpdating(object sender, GridViewUpdateEventArgs e) {
        int idxIntPro = Convert.ToInt32(e.Keys["numIntMtz"]);
        string cmd = "";
        // A pending nextObjCommand is read and removed at once, so it affects only this one
        // update.
        if (memLayer.ML.isInSessionObject("nextObjCommand")) {
            cmd = memLayer.ML.StringSessionObj("nextObjCommand");
            memLayer.ML.emptySessionVal("nextObjCommand");
        }
        switch (cmd) {
            case "clonaObj":
                // clonaObj cancels the grid's own update; any other command, or none, lets the
                // update go ahead.
                e.Cancel = true;
                break;

            default:
                break;
        }
    }

    #endregion privates/protected

    protected override void OnInit(EventArgs e) {
        // On first load only, this sets the export link, turns insert mode off and clears the
        // grid's children before the first doUpdate binds it.
        if (!Page.IsPostBack) {
            hlExportExcel.Text = traduci("hlExportExcel");
            hlExportExcel.NavigateUrl = "~/ExcelExportMtzPrev.aspx";
            modoInsertMtzPrg = false;
            // Mono: come in mod_elencoRichieste, controlli figli creati prima del primo DataBind
            grView.Controls.Clear();
            doUpdate();
        }
        base.OnInit(e);
        // Runs on every request: it sets the key prefix and the mass-edit defaults of today's date
        // and cadence 1.
        _idxGridView = "idxIntPro";
        txtDataInizio.Text = DateTime.Now.ToShortDateString();
        txtCadenza.Text = "1";
        // The new and mass-edit buttons are enabled only when isWritable returns true.
        btnShowNew.Enabled = this.isWritable();
        btnMassEdit.Enabled = this.isWritable();
    }

    /// <summary>
    /// The flag is kept under the key "modoInserMtzPrg", spelled as shown, so it keeps its value
    /// across postbacks.
    /// </summary>
    public bool modoInsertMtzPrg {
        get {
            return memLayer.ML.BoolSessionObj("modoInserMtzPrg");
        }

        set {
            memLayer.ML.setSessionVal("modoInserMtzPrg", value);
        }
    }

    private void mod_filtroMacchina_eh_selValore(object sender, EventArgs e) {
        checkFixOds();
    }

    private void mod_filtroTipo_eh_selValore(object sender, EventArgs e) {
        checkFixOds();
    }

    private void checkFixOds() {
        // aggiungo eventuali filtri all'ObjectDataSource
        ods.FilterExpression = "( codMacchina LIKE '%{0}%' OR nomeMacchina LIKE '%{0}%' OR descrizione LIKE '%{0}%' )";
        if (memLayer.ML.isInSessionObject("idxTipo_filt")) {
            // Each placeholder number stands for the position of a filter parameter of ods, so
            // {1}, {2} and {3} must match the order of those parameters.
            ods.FilterExpression += " AND (idxTipo = {1})";
        }
        if (memLayer.ML.isInSessionObject("idxImpianto_filt")) {
            ods.FilterExpression += " AND (idxImpianto = {2})";
        }
        if (memLayer.ML.isInSessionObject("idxMacchina_filt")) {
            ods.FilterExpression += " AND (idxMacchina = {3})";
        }
        ods.DataBind();
    }
    protected void btnMassEdit_Click(object sender, EventArgs e) {
        // Shows or hides the mass-edit panel and switches the button label to match, then
        // reapplies the filter.
        pnlMassEdit.Visible = !pnlMassEdit.Visible;
        if (pnlMassEdit.Visible) btnMassEdit.Text = traduci("btnMassEditHide");
        else btnMassEdit.Text = traduci("btnMassEditShow");
        checkFixOds();
    }
    protected void btnSelAll_Click(object sender, EventArgs e) {
        // The sender is the header CheckBox. Every row's chkSelect takes its state, and the
        // tooltip names the opposite action, so a ticked box offers btnDeselAll.
        CheckBox chk = (CheckBox)sender;
        bool newStatus = chk.Checked;
        if (!newStatus) {
            chk.ToolTip = traduci("btnSelAll");
        } else {
            chk.ToolTip = traduci("btnDeselAll");
        }
            
        foreach (GridViewRow item in grView.Rows) {
            CheckBox chkSel = (CheckBox)item.FindControl("chkSelect");
            chkSel.Checked = newStatus;
        }

    }
    protected void ddlPrior_DataBound(object sender, EventArgs e) {
        // After each bind, the item at index 2 is selected.
        ddlPrior.SelectedIndex = 2;
    }
    protected void chkInizioMtzPro_CheckedChanged(object sender, EventArgs e) {
        // Each field checkbox shows its own input panel and rechecks whether the edit buttons may
        // be enabled.
        pnlInizio.Visible = chkInizioMtzPro.Checked;
        setBtnEdit();
    }
    protected void chkPrior_CheckedChanged(object sender, EventArgs e) {
        pnlPrior.Visible = chkPrior.Checked;
        setBtnEdit();
    }
    protected void chkSetFermo_CheckedChanged(object sender, EventArgs e) {
        pnlSetFermo.Visible = chkSetFermo.Checked;
        setBtnEdit();
    }
    protected void chkTipoGuasto_CheckedChanged(object sender, EventArgs e) {
        pnlTipoGuasto.Visible = chkTipoGuasto.Checked;
        setBtnEdit();
    }
    protected void chkFreq_CheckedChanged(object sender, EventArgs e) {
        pnlFreq.Visible = chkFreq.Checked;
        setBtnEdit();
    }
    protected void chkCadenza_CheckedChanged(object sender, EventArgs e) {
        pnlCadenza.Visible = chkCadenza.Checked;
        setBtnEdit();
    }
    protected void chkDescrMtzPro_CheckedChanged(object sender, EventArgs e) {
        pnlDescrMtzPro.Visible = chkDescrMtzPro.Checked;
        setBtnEdit();
    }
    protected void setBtnEdit() {
        bool abilita = false;
        // Confirm and cancel are enabled only while at least one of the seven field checkboxes is
        // ticked.
        if (chkCadenza.Checked || chkDescrMtzPro.Checked || chkFreq.Checked || chkTipoGuasto.Checked || chkInizioMtzPro.Checked || chkPrior.Checked || chkSetFermo.Checked) abilita = true;
        btnEditConfirm.Enabled = abilita;
        btnEditCancel.Enabled = abilita;
    }
    protected void btnEditConfirm_Click(object sender, EventArgs e) {
        DS_applicazione.MtzProgrammataRow myRow;
        int idxIntPro;
        lblWarning.Visible = false;
        // The job key is read from each row's lblidxIntPro label.
        foreach (GridViewRow item in grView.Rows) {
            CheckBox chkSelect = (CheckBox)item.FindControl("chkSelect");
            if (chkSelect.Checked) {
                // A bad date, number or missing row skips that job with a warning and a log entry,
                // and the loop goes on with the rest.
                try {
                    Label lblidxIntPro = (Label)item.FindControl("lblidxIntPro");
                    idxIntPro = Convert.ToInt32(lblidxIntPro.Text);
                    // The stored row is loaded first, so fields whose checkbox is not ticked keep
                    // their stored values when updateQuery writes all eight. Indexing [0] throws
                    // when no row has that key.
                    myRow = mtzProgr.obj.taMtzProg.getByKey(idxIntPro)[0];
                    // azione sul DBase
                    if (chkInizioMtzPro.Checked) myRow.inizio = Convert.ToDateTime(txtDataInizio.Text);
                    if (chkPrior.Checked) myRow.idxPriorita = Convert.ToInt32(ddlPrior.SelectedValue);
                    if (chkSetFermo.Checked) myRow.isFermo = chkImpFermo.Checked;
                    // For a DropDownList, Text returns the selected value, the same as
                    // SelectedValue.
                    if (chkTipoGuasto.Checked) myRow.idxTipo = Convert.ToInt32(ddlTipo.Text);
                    if (chkFreq.Checked) myRow.codFrequenza = ddlFreq.SelectedValue;
                    if (chkCadenza.Checked) myRow.cadenza = Convert.ToInt32(txtCadenza.Text);
                    if (chkDescrMtzPro.Checked) myRow.descrizione = txtDescrizione.Text;

                    mtzProgr.obj.taMtzProg.updateQuery(myRow.idxIntPro, myRow.inizio, myRow.codFrequenza, myRow.cadenza, myRow.descrizione, myRow.idxPriorita, myRow.isFermo, myRow.idxTipo);
                } catch (Exception ex) {
                    // One failed row is enough to leave the warning visible after the loop, even
                    // if later rows succeed.
                    lblWarning.Text = traduci("ErroreModificaMassiva");
                    lblWarning.Visible = true;
                    lg.scriviLog(string.Format("Modifica massiva non riuscita: {0}", ex), tipoLog.ERRORI);
                }
            }
        }
        // processamento nuova queue
        mtzProgr.obj.processaCodaMtzPro();
        // Rebinds and refreshes UpdatePanel2 so the edited values show. doUpdate then refreshes
        // labels and the filter and rebinds again, and only after that is eh_updateDone raised.
        ods.DataBind();
        grView.DataBind();
        UpdatePanel2.Update();
        doUpdate();
        if (eh_updateDone != null) {
            eh_updateDone(this, new EventArgs());
        }
    }
    protected void btnEditCancel_Click(object sender, EventArgs e) {
        // Unticks all seven field choices and hides their panels; values typed into the inputs are
        // left in place.
        chkCadenza.Checked = false;
        chkDescrMtzPro.Checked = false;
        chkFreq.Checked = false;
        chkInizioMtzPro.Checked = false;
        chkPrior.Checked = false;
        chkSetFermo.Checked = false;
        chkTipoGuasto.Checked = false;

        pnlCadenza.Visible = false;
        pnlDescrMtzPro.Visible = false;
        pnlFreq.Visible = false;
        pnlInizio.Visible = false;
        pnlPrior.Visible = false;
        pnlSetFermo.Visible = false;
        pnlTipoGuasto.Visible = false;

    }

    /// <summary>
    /// Paging, deletion and sorting all go through doUpdate, so the filter is rebuilt before the
    /// grid binds again.
    /// </summary>
    protected void grView_PageIndexChanged(object sender, EventArgs e) {
        doUpdate();
    }

    protected void grView_RowDeleted(object sender, GridViewDeletedEventArgs e) {
        doUpdate();
    }
    protected void grView_Sorted(object sender, EventArgs e) {
        doUpdate();
    }
}
