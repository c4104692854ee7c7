/*
 * Lists v_intervExp rows in grView. They are filtered by the ddlFiltAmbito choice, by the
 * closed-items checkbox and by type, plant and machine session values. The selected key is kept
 * under _idxGridView plus "_sel". doUpdate refreshes the checkbox label and the filter, then
 * clears the selection and rebinds. The period control's eh_doUpdate and grid paging rebuild the
 * filter. Public helpers taking object arguments map state and priority indexes to style names,
 * format stop times and trim text. btnPrendeInCarico calls sp_setPresaInCarico for one row and may
 * print it. Hosts listen to eh_selValore, eh_resetSelezione and eh_nuovoValore.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using GIM_data;
using SteamWare;
using SteamWare.memLayer;
using static SteamWare.logger;

public partial class mod_elencoRichieste : ApplicationUserControl {
    protected string _idxGridView;
    protected string _idxGridViewExt;
    protected bool _showNewBtn;
    public event System.EventHandler eh_resetSelezione;
    public event System.EventHandler eh_nuovoValore;

    public event System.EventHandler eh_selValore;

    public bool showNewBtn {
        get {
            return _showNewBtn;
        }
        set {
            _showNewBtn = value;
        }
    }

    /// <summary>
    /// The order matters: the label is set, then the filter, then resetSelezione binds with that
    /// filter and clears the selection.
    /// </summary>
    public void doUpdate() {
        fixBtnCheck();
        checkFixOds();
        resetSelezione();
    }

    #region privates/protected
    protected override void aggiornaControlliDataGL() {
        base.aggiornaControlliDataGL();
    }

    protected System.Data.DataColumnCollection colonneObj() {
        return new DS_applicazione.v_intervExpDataTable().Columns;
    }
    protected override void OnInit(EventArgs e) {
        base.OnInit(e);
        _idxGridView = "numIntMtz";
        // Binds and clears the selection only on first load, once the key prefix is set.
        if (!IsPostBack) {
            // Mono: senza i controlli figli già creati, il cambio dei parametri di sessione durante il primo
            // DataBind rilega la griglia a metà binding (chiavi lette da un'altra tabella)
            grView.Controls.Clear();
            doUpdate();
        }

        // Runs on every request, because event handlers attached in code are not kept across
        // postbacks.
        mod_periodoAnalisi1.eh_doUpdate += new System.EventHandler(mod_periodoAnalisi1_eh_doUpdate);
        hfValoreCercato.Value = memLayer.ML.StringSessionObj("valoreCercato");


        ((AjaxSearch)(this.Page.Master)).eh_Search_Submit += new System.EventHandler(master_eh_Search_Submit);
    }

    private void master_eh_Search_Submit(object sender, System.EventArgs e) {
        hfValoreCercato.Value = memLayer.ML.StringSessionObj("valoreCercato");
    }

    private void mod_periodoAnalisi1_eh_doUpdate(object sender, EventArgs e) {
        checkFixOds();
    }

    protected void grView_RowDataBound(object sender, GridViewRowEventArgs e) {
        if (e.Row.RowType == DataControlRowType.DataRow) {

            // Requires v_intervExp rows from the data source; any other row type makes the cast
            // throw.
            DS_applicazione.v_intervExpRow data = (DS_applicazione.v_intervExpRow)((DataRowView)e.Row.DataItem).Row;

            // fix riga corrente se selezionata

            if (memLayer.ML.StringSessionObj(_idxGridView) == data.numIntMtz.ToString()) {
                grView.SelectedIndex = e.Row.RowIndex;
                memLayer.ML.setSessionVal(string.Format("{0}_sel",_idxGridView), memLayer.ML.StringSessionObj(_idxGridView));
                if (eh_selValore != null) {
                    eh_selValore(this, new EventArgs());
                }
            }
        }
    }

    public string formatFermaDalle(object dataOraFermo) {
        // Yields the inizioFermata text, a colon and the value in dd/MM/yy HH:mm form. A null
        // value leaves nothing after the colon.
        return string.Format("{0}: {1:dd/MM/yy HH:mm}", traduci("inizioFermata"), dataOraFermo);
    }

    public string stileDaStato(object idxStato) {
        // Falls back to semaforoRosso when the index does not convert, no state matches, or the
        // lookup throws.
        string retval = "semaforoRosso";
        try {
            retval = TA_app.obj.taStati.getByIdxStato(Convert.ToInt32(idxStato))[0].stile;
        } catch {

        }
        return retval;
    }

    public string stileDaPrior(object idxPrior) {
        // Uses the same semaforoRosso fallback for a priority that does not convert or is not
        // found.
        string retval = "semaforoRosso";
        try {
            retval = TA_app.obj.taPrior.getByIdxPriorita(Convert.ToInt32(idxPrior))[0].stile;
        } catch {

        }
        return retval;
    }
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

    public string formattaUrl(object idx) {
        // The exportFormat2 pattern gets repTicket converted to int as {0} and idx as {1}.
        return string.Format(ML.confReadString("exportFormat2"), Convert.ToInt32(reportRichiesto.repTicket), idx);
    }

    protected void btnPrendeInCarico_Click(object sender, ImageClickEventArgs e) {
        // The request number comes from the clicked button's CommandArgument.
        int numIntMtz = Convert.ToInt32(((ImageButton)sender).CommandArgument);
        lg.scriviLog(string.Format("Richiesta presa in carico richiesta num {0}", numIntMtz), tipoLog.DA_CONTROLLARE);
        try {
            int? retval = 0;
            TA_app.obj.taInterventiMtz.sp_setPresaInCarico(numIntMtz, ref retval);
        } catch (Exception ex) {
            lg.scriviLog(string.Format("Errore durante presa in carico: {0}{1}", Environment.NewLine, ex), tipoLog.ERRORI);
        }
        // cerca eventuale opzione di stampa automatica e effettua print di scheda della singola richiesta
        if (ML.CRB("doPrintReq")) {
            try {
                reportPrinter.obj.printReport(reportRichiesto.repTicket, ML.confReadString("stampanteRichiesteMtz"), numIntMtz.ToString());
            } catch (Exception ex) {
                lg.scriviLog(string.Format("Errore durante stampa richiesta mtz num{0}: {1}{2}", numIntMtz, Environment.NewLine, ex), tipoLog.ERRORI);
            }
        }
        grView.DataBind();
    }

    public bool isPrInCarEnabl(object num) {
        bool retval = false;
        // True only for users whose diritti contain COD_FUNZIONE GIM_SU and whose request has
        // idxStato 1. A missing row or a conversion error leaves false.
        if (SteamWare.user_std.UtSn.diritti.Select("COD_FUNZIONE = 'GIM_SU'").Length > 0) {
            try {
                if (TA_app.obj.taInterventiMtz.getByIdx(Convert.ToInt32(num))[0].idxStato == 1) retval = true;
            } catch {

            }
        }
        return retval;
    }

    protected override void traduciObj() {
        base.traduciObj();
        chkMostraIntChiusi.Text = traduci("chkMostraIntChiusi_mostra");
    }

    protected void chkMostraIntChiusi_CheckedChanged(object sender, EventArgs e) {
        checkFixOds();
        fixBtnCheck();
    }

    private void fixBtnCheck() {
        // The checkbox text names the action a click will perform: show when unticked, hide when
        // ticked.
        if (!chkMostraIntChiusi.Checked) {
            chkMostraIntChiusi.Text = traduci("chkMostraIntChiusi_mostra");
        } else {
            chkMostraIntChiusi.Text = traduci("chkMostraIntChiusi_nascondi");
        }
    }

    private void checkFixOds() {
        // aggiungo eventuali filtri all'ObjectDataSource
        ods.FilterExpression = "";
        switch (ddlFiltAmbito.SelectedValue) {
            case "MtzPre":
                addToOdsFilter("(idxAmbito = 7)");
                break;

            case "NoMtzPre":
                addToOdsFilter("(idxAmbito <> 7)");
                break;

            case "All":
                break;

            default:
                break;
        }

        // Unless the checkbox is ticked, only rows with idxStato below 3 remain.
        if (!chkMostraIntChiusi.Checked) {
            addToOdsFilter("(idxStato < 3)");
        }

        // {0}, {1} and {2} refer by position to the filter parameters of ods, so they must match
        // the order of those parameters.
        if (memLayer.ML.isInSessionObject("idxTipo_filt")) {
            addToOdsFilter("(idxTipo = {0})");
        }

        if (memLayer.ML.isInSessionObject("idxImpianto_filt")) {
            addToOdsFilter("(idxImpianto = {1})");
        }
        if (memLayer.ML.isInSessionObject("idxMacchina_filt")) {
            addToOdsFilter("(idxMacchina = {2})");
        }

        ods.DataBind();
    }

    protected void addToOdsFilter(string expression) {

        // " AND " is added only when a part is already present, so the first part has no leading
        // operator.
        if (ods.FilterExpression != "") {
            ods.FilterExpression += " AND ";
        }

        ods.FilterExpression += expression;
    }
    protected void grView_PageIndexChanged(object sender, EventArgs e) {
        checkFixOds();
    }
    #endregion privates/protected

    public bool checkAmbito(object _idxAmbitoGuasto, object _tipoAmbito) {
        // True when the scope index as text equals the string CRS returns for _tipoAmbito. A null
        // argument or an exception from the lookup gives false.
        bool retval = false;
        try {
            if (_idxAmbitoGuasto.ToString() == memLayer.ML.CRS(_tipoAmbito.ToString())) {
                retval = true;
            }
        } catch {

        }
        return retval;
    }
    public void resetSelezione() {
        // Clears the stored selection and the grid's SelectedIndex, rebinds, hides the warning,
        // and only then raises eh_resetSelezione.
        memLayer.ML.emptySessionVal(string.Format("{0}_sel", _idxGridView));
        grView.SelectedIndex = -1;
        grView.DataBind();
        lblWarning.Visible = false;
        if (eh_resetSelezione != null) {
            eh_resetSelezione(this, new EventArgs());
        }
    }

    protected void btnNew_Click(object sender, EventArgs e) {
        resetSelezione();

        // The footer is shown only if the grid created one; after resetSelezione, eh_nuovoValore
        // tells the host a new entry was requested.
        if (grView.FooterRow != null) {
            grView.FooterRow.Visible = true;
        }
        if (eh_nuovoValore != null) {
            eh_nuovoValore(this, new EventArgs());
        }
    }

    protected void btnReset_Click(object sender, EventArgs e) {
        resetSelezione();
    }

    protected void grView_SelectedIndexChanged(object sender, EventArgs e) {
        // Stores the selected DataKey before eh_selValore is raised; this call also passes true as
        // a third argument to setSessionVal.
        memLayer.ML.setSessionVal(string.Format("{0}_sel", _idxGridView), grView.SelectedValue,true);
        if (eh_selValore != null) {
            eh_selValore(this, new EventArgs());
        }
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

            // Gives an estimate: the rows shown plus PageSize for each page before the last one.
            int totRecords = grView.Rows.Count + (grView.PageSize * (grView.PageCount - 1));
            lblNumRec.Text = string.Format("{0} records of ~ {1}", grView.Rows.Count, totRecords);
        } else {
            lblNumRec.Text = "";
        }
    }

    /// <summary>
    /// Changing the ambito choice rebuilds the filter and rebinds through ods.
    /// </summary>
    protected void ddlFiltAmbito_SelectedIndexChanged(object sender, EventArgs e) {
        checkFixOds();
    }
}
