    /*
     * Lists machines in one of two grids, full or reduced columns, chosen in OnInit from
     * dispLessCol. The grids are filtered by a text search and by the plant chosen in the embedded
     * filter control. It also handles inserts from the footer row, deletes refused while
     * maintenance interventions reference the machine, and cloning through the update command. The
     * selected plant lives in lblImpianto's text and the selected machine key in session under
     * "idxmacchina_sel". A plant choice flows through idxImpiantoSel into the filter parameters,
     * then doUpdate rebinds both grids, and the host learns of changes through three events.
     */
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    using GIM_data;

    using SteamWare;
    using SteamWare.memLayer;
    using static SteamWare.memLayer.ML;

    using SteamWare.DataWrap;
    using static SteamWare.DataWrap.DW;

    public class mod_macchine : ApplicationUserControl {
        /// <summary>
        /// Set to "idxmacchina" in OnInit; it names the session key of a refused delete, the "_sel"
        /// selection key and the "Original_" delete parameter.
        /// </summary>
        protected string _idxGridView;
        protected string _idxGridViewExt;

        protected bool _showNewBtn;
        /// <summary>
        /// Read in OnInit to choose the visible grid, so it only takes effect when assigned before
        /// Init, as a markup attribute is.
        /// </summary>
        protected bool _dispLessCol;

        protected mod_filtro mod_filtroImpianti;
        protected ObjectDataSource odsImpianti;
        protected GridView grView;
        protected GridView grViewShort;
        protected Label lblImpianto;
        protected ObjectDataSource ods;
        protected Label lblNumRec;
        protected Label lblWarning;

        /// <summary>
        /// The rebind lets grView_RowDataBound find the key that validaDelete left in session and
        /// reselect that row.
        /// </summary>
        protected void setNoDeletableErrorMessage() {
            lblWarning.Text = traduci("notDeletable_hasChild");
            lblWarning.Visible = true;
            grView.DataBind();
        }

        // effettua la delete
        protected void doDelete() {
            // Hides any earlier warning so that only a refusal of this delete is shown.
            lblWarning.Visible = false;
            ods.Delete();
        }

        // VALIDA DELETE
        // verifica se esistono interventi legati alla macchina in esame
        protected virtual void validaDelete(object sender, ObjectDataSourceMethodEventArgs e) {
            // The key arrives as "Original_idxmacchina"; a missing entry is null, which
            // Convert.ToInt32 turns into 0.
            int idxM = Convert.ToInt32(e.InputParameters[$"Original_{_idxGridView}"]);
            // objIsNotRelated also returns false when the lookup throws, so a failed check cancels
            // the delete just like a linked machine.
            if (!objIsNotRelated(idxM)) {
                e.Cancel = true;
                // segnaliamo nuovamente size grView
                ML.setSessionVal(_idxGridView, idxM);
                setNoDeletableErrorMessage();
            } else {
                lblWarning.Visible = false; // la delete la esegue l'ObjectDataSource
            }
        }

        // ADD
        // LANCIA ADD NEW RECORD
        protected void lblIns_click(object sender, EventArgs e) {
            // recuperaFooter, whose signature fits the data source's Inserting event, reads the
            // values from the footer controls.
            ods.Insert();
        }

        protected void lblCanc_click(object sender, EventArgs e) {
            // btnNew_Click shows the footer insert row again.
            grView.FooterRow.Visible = false;
        }

        // AGGIORNAMENTO CONTROLLI
        protected override void aggiornaControlliDataGL() {
            base.aggiornaControlliDataGL();
            // The filter is rebuilt on every request, once view state and posted values are
            // loaded, since FilterExpression is not restored from view state.
            updateOdsDaFiltro();
        }

        // azioni dopo il bind...
        protected void grView_DataBound(object sender, EventArgs e) {
            if (grView.Rows.Count > 0) {
                LinkButton lnkBtn;
                // traduce le intestazioni
                foreach (TableCell tC in grView.HeaderRow.Cells) {
                    try {
                        // Sortable header cells hold a LinkButton first; other cells fail the
                        // index or cast and are skipped by the empty catch.
                        lnkBtn = (LinkButton)tC.Controls[0];
                        lnkBtn.Text = traduci(lnkBtn.Text);
                    } catch { }
                }
                // Estimate that assumes every other page is full: 4 rows shown, PageSize 10 and 3
                // pages give 4 + 10 × 2 = 24, hence the "~".
                int tRec = grView.Rows.Count + (grView.PageSize * (grView.PageCount - 1));
                lblNumRec.Text = $"{grView.Rows.Count} records of ~ {tRec}";
            }
            else
                lblNumRec.Text = "";
        }

        // azioni dopo il bind...
        protected void grViewShort_DataBound(object sender, EventArgs e) {
            // Same logic as grView_DataBound; both write to lblNumRec, and only one grid is
            // visible at a time.
            if (grViewShort.Rows.Count > 0) {
                LinkButton lnkBtn;
                // traduce le intestazioni
                foreach (TableCell tC in grViewShort.HeaderRow.Cells) {
                    try {
                        lnkBtn = (LinkButton)tC.Controls[0];
                        lnkBtn.Text = traduci(lnkBtn.Text);
                    } catch { }
                }
                int tRec = grViewShort.Rows.Count + (grViewShort.PageSize * (grViewShort.PageCount - 1));
                lblNumRec.Text = $"{grViewShort.Rows.Count} records of ~ {tRec}";
            }
            else
                lblNumRec.Text = "";
        }

        // eventi custom
        public event EventHandler eh_resetSelezione;
        public event EventHandler eh_nuovoValore;
        public event EventHandler eh_selValore;

        protected void btnNew_Click(object sender, EventArgs e) {
            resetSelezione();
            // FooterRow is null when the grid has built no footer, hence the check.
            if (grView.FooterRow != null) grView.FooterRow.Visible = true;
            eh_nuovoValore?.Invoke(this, new EventArgs());
        }

        protected void btnReset_Click(object sender, EventArgs e) {
            resetSelezione();
        }

        protected void btnResetShort_Click(object sender, EventArgs e) {
            // Resets only the reduced grid; unlike resetSelezione, it neither clears the session
            // selection nor raises an event.
            grViewShort.SelectedIndex = -1;
            grViewShort.DataBind();
            lblWarning.Visible = false;
        }

        // x selezione valori dalla GridView
        protected void grView_SelectedIndexChanged(object sender, EventArgs e) {
            // SelectedValue is the row's data key, kept in session for the host to read after
            // eh_selValore.
            ML.setSessionVal($"{_idxGridView}_sel", grView.SelectedValue);
            eh_selValore?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Clears the stored selection, deselects, rebinds and then notifies the host, in that
        /// order.
        /// </summary>
        public void resetSelezione() {
            // elimino oggetti
            ML.emptySessionVal($"{_idxGridView}_sel");
            grView.SelectedIndex = -1;
            grView.DataBind();
            lblWarning.Visible = false;
            eh_resetSelezione?.Invoke(this, new EventArgs());
        }

        public bool showNewBtn {
            get {
                return _showNewBtn;
            }
            set {
                _showNewBtn = value;
            }
        }

        /// <summary>
        /// For each column of the v_macchine schema, finds a footer control by prefix; the first
        /// match wins, in the order txt, cal_, dl, chk, selAjax_. For example, column modello with
        /// TextBox "txtmodello" sets InputParameters["modello"] to its text. Columns with no such
        /// control leave their parameter as it is.
        /// </summary>
        protected void recuperaFooter(object sender, ObjectDataSourceMethodEventArgs e) {
            DataColumnCollection colonne = colonneObj();
            string colonna;

            string tipoCtrl = "";
            foreach (DataColumn col in colonne) {
                colonna = col.ColumnName;

                // verifico se la colonna desiderata è nascosta!
                if (grView.FooterRow.FindControl($"txt{colonna}") != null)
                    tipoCtrl = "textBox";
                else if (grView.FooterRow.FindControl($"cal_{colonna}") != null)
                    tipoCtrl = "calTextBox";
                else if (grView.FooterRow.FindControl($"dl{colonna}") != null)
                    tipoCtrl = "dropDownList";
                else if (grView.FooterRow.FindControl($"chk{colonna}") != null)
                    tipoCtrl = "checkBox";
                else if (grView.FooterRow.FindControl($"selAjax_{colonna}") != null)
                    tipoCtrl = "selAjax";

                // verifico tipo dii controllo
                switch (tipoCtrl) {
                    case "textBox":
                        //  popolo colonna con val controllo
                        e.InputParameters[colonna] = ((TextBox)grView.FooterRow.FindControl($"txt{colonna}")).Text;
                        break;
                    case "calTextBox":
                        //  popolo colonna con val controllo
                        e.InputParameters[colonna] = Convert.ToDateTime(((TextBox)grView.FooterRow.FindControl($"cal_{colonna}")).Text);
                        break;
                    case "dropDownList":
                        //  popolo colonna con val controllo
                        e.InputParameters[colonna] = ((DropDownList)grView.FooterRow.FindControl($"dl{colonna}")).SelectedValue;
                        break;
                    case "checkBox":
                        //  popolo colonna con val controllo
                        e.InputParameters[colonna] = ((CheckBox)grView.FooterRow.FindControl($"chk{colonna}")).Checked;
                        break;
                    case "selAjax":
                        //  popolo colonna con val controllo
                        e.InputParameters[colonna] = ((mod_selettore_ajax)grView.FooterRow.FindControl($"selAjax_{colonna}")).valore;
                        break;
                    default:
                        break;
                }
                // Without this reset, a column with no footer control would reuse the previous
                // column's control type.
                tipoCtrl = "";
            }
        }

        /// <summary>
        /// Rebuilds the filter and rebinds both grids with no selection; resetSelezione has already
        /// rebound grView once.
        /// </summary>
        public void doUpdate() {
            resetSelezione();
            updateOdsDaFiltro();
            grView.SelectedIndex = -1;
            grView.DataBind();
            grViewShort.SelectedIndex = -1;
            grViewShort.DataBind();
        }

        protected bool objIsNotRelated(object idxObj) {
            bool answ = false;
            try {
                // A machine counts as unrelated only when it has no maintenance intervention rows;
                // any exception leaves false.
                answ = TA_app.obj.taInterventiMtz.getByIdxMacchina(Convert.ToInt32(idxObj)).Rows.Count == 0;
            }
            catch { }
            return answ;
        }

        protected DataColumnCollection colonneObj() {
            // An empty typed table, built only for its column schema.
            return new DS_applicazione.v_macchineDataTable().Columns;
        }

        protected override void OnInit(EventArgs e) {
            base.OnInit(e);
            // Handlers are not kept across postbacks, so the subscription is repeated on every
            // request.
            mod_filtroImpianti.eh_selValore += mod_filtroImpianti_eh_selValore;
            // setup inziale...
            if (!Page.IsPostBack) {
               mod_filtroImpianti.ods = odsImpianti;
            }

            // Must be set before any handler builds session keys or parameter names from it.
            _idxGridView = "idxmacchina";

            // modalità di visualizzazione grView colonne standard o extended
            if (_dispLessCol) {
                grView.Visible = false;
                grViewShort.Visible = true;
            } else {
                grView.Visible = true;
                grViewShort.Visible = false;
            }
        }

        private void aggiornaAll() {
            // verifico vista
            if (vistaModulo == tipoVistaMod.VistaRidotta) {
                // In the reduced view the filter is hidden and the plant comes only from
                // idxImpiantoSel.
                mod_filtroImpianti.Visible = false;
            } else {
                mod_filtroImpianti.Visible = true;
            }
        }

        private void mod_filtroImpianti_eh_selValore(object sender, EventArgs e) {
            // A value of 0 keeps the previous plant, but the grids are still refreshed.
            if (mod_filtroImpianti.valoreInt != 0) {
                idxImpiantoSel = mod_filtroImpianti.valoreInt;
            }
            doUpdate();
        }

        private void updateOdsDaFiltro() {
            // definiamo i parametri del WHERE x ODS
            string FilterExp = " (codMacchina LIKE '%{0}%' OR nomeMacchina LIKE '%{0}%' OR modello LIKE '%{0}%' OR matricola LIKE '%{0}%' OR descrImpianto LIKE '%{0}%') ";
            // The plant clause applies in the reduced view, where the plant is fixed, or when the
            // visible filter holds a value other than "*".
            if (vistaModulo == tipoVistaMod.VistaRidotta || (mod_filtroImpianti.Visible && mod_filtroImpianti.valore != "*")) {
                FilterExp += " AND idxImpianto = {1} ";
            }

            ods.FilterExpression = FilterExp;
        }

        protected void grView_RowDataBound(object sender, GridViewRowEventArgs e) {
            if (e.Row.RowType == DataControlRowType.DataRow) {
                // The data item is a DataRowView, so the data source yields rows of the v_macchine
                // typed table.
                DS_applicazione.v_macchineRow riga = (DS_applicazione.v_macchineRow)((DataRowView)e.Row.DataItem).Row;
                // Compares the machine key stored in session under _idxGridView (by a refused
                // delete) with the row's idxMacchina. On a match the row is reselected and
                // eh_selValore is raised again, once: the key is then cleared.
                if (ML.StringSessionObj(_idxGridView) == riga.idxMacchina.ToString()) {
                    grView.SelectedIndex = e.Row.RowIndex;
                    // tengo traccia sessione di posizione riga che aveva la selezione ultima volta
                    ML.setSessionVal($"{_idxGridView}_sel", ML.StringSessionObj(_idxGridView));
                    ML.emptySessionVal(_idxGridView);
                    eh_selValore?.Invoke(this, new EventArgs());
                }
            }
        }

        protected void ods_Updated(object sender, ObjectDataSourceStatusEventArgs e) {
            // Rebinds both grids and clears the selection after an update.
            doUpdate();
        }

        protected void btnNewFromEmpty_Click(object sender, EventArgs e) {
            resetSelezione();
            // The new machine gets configured default code, name and model, the current year,
            // zeros, today as start date and an end ten years on.
            string codObj = ML.confReadString("defaultCodMacc");
            // aggiungo oggetto
            TA_app.obj.taMacchine.Insert(idxImpiantoSel, codObj, ML.confReadString("newMacchina"), ML.confReadString("newModello"), "", DateTime.Now.Year, 0, 0, DateTime.Today, DateTime.Today.AddYears(10));
            grView.DataBind();
            eh_nuovoValore?.Invoke(this, new EventArgs());
        }

        protected void imgClona_Click(object sender, ImageClickEventArgs e) {
            // The mark stays in session until the next grView_RowUpdating reads and clears it.
            ML.setSessionVal("nextObjCommand", "clonaObj");
        }

        protected void grView_RowUpdating(object sender, GridViewUpdateEventArgs e) {
            // leggo idx macchina 
            int idxMacchina = Convert.ToInt32(e.Keys["idxMacchina"]);
 
            string tipoOperation = "";
            // The command is consumed once: it is read and then removed.
            if (ML.isInSessionObject("nextObjCommand")) {
                tipoOperation = ML.StringSessionObj("nextObjCommand");
                ML.emptySessionVal("nextObjCommand");
            }
            if (tipoOperation == "clonaObj") {
                TA_app.obj.taMacchine.sp_clonaMacchina(idxMacchina);

                grView.EditIndex = -1;

                grView.DataBind();
                // Cancelling keeps the clone from being followed by a normal update of the
                // original row.
                e.Cancel = true; // abortisco la richiesta di modifica comunque!!
            }
        }

        //------------ metodi pubblici usati da aspx ai fini del binding...
        public bool isDelEnabled(object cosa, object idx) {
            // Deletion needs all three: a writable user, no linked interventions and
            // isVisible(cosa); this runs one query per bound row.
            bool canDo = isWritable();
            if (canDo) {
                canDo = false;
                if (objIsNotRelated(idx)) {
                    canDo = isVisible(cosa);
                } else
                    canDo = false;
            }
            return canDo;
        }

        public int idxImpiantoSel {
            get {
                // Falls back to 1 when the label is empty or not numeric.
                int idx = 1;
                try {
                    idx = Convert.ToInt32(lblImpianto.Text);
                } catch { idx = 1; }
                return idx;
            }
            set {
                lblImpianto.Text = value.ToString();
                // The filter takes the new plant now: under Mono a grid bound for the first time
                // while its filter value changes rebinds itself from inside that binding and fails.
                ods.FilterParameters.UpdateValues(Context, ods);
                // Refreshes the filter's visibility for the current view.
                aggiornaAll();
            }
        }

        public bool dispLessCol {
            get {
                return _dispLessCol;
            }
            set {
                _dispLessCol = value;
            }
        }

        public bool mostraColonna {
            get {
                // The inverse of dispLessCol, for markup that shows extra columns only in the full
                // view.
                return !_dispLessCol;
            }
        }

        public int idxMacchinaSel {
            get {
                int idx = -1;
                try {
                    // With no selection SelectedValue is null and Convert.ToInt32 gives 0; -1 is
                    // returned only if the conversion throws. Only the reduced grid is read.
                    idx = Convert.ToInt32(grViewShort.SelectedValue);
                } catch { }
                return idx;
            }
        }
        // eventi page index
        protected void grView_PageIndexChanged(object sender, EventArgs e) {
            // Paging, sorting and starting or cancelling an edit all rebuild the filter and rebind
            // with the selection cleared.
            doUpdate();
        }

        protected void grView_Sorted(object sender, EventArgs e) {
            doUpdate();
        }

        protected void grView_RowEditing(object sender, GridViewEditEventArgs e) {
            doUpdate();
        }

        protected void grView_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e) {
            doUpdate();
        }
    }
