    /*
     * Grid of pending preventive maintenance with a translated link to an export page. On first
     * load it processes the preventive-maintenance queue and logs any failure instead of stopping
     * the page. doUpdate rebuilds the filter from a text search plus optional type, plant and
     * machine clauses. Each clause is added only when its session key exists, and the data source
     * is then bound.
     */
    using System;
    using System.Web;
    using System.Web.UI.WebControls;

    using SteamWare;
    using SteamWare.memLayer;
    using static SteamWare.memLayer.ML;

    using SteamWare.DataWrap;
    using static SteamWare.DataWrap.DW;

    using static SteamWare.DataLayer_AnagGen;
    using SteamWare.DataLayer_GimDataTableAdapters;
    using static SteamWare.logger;

    public class mod_mtzPrevPending : ApplicationUserControl {
        protected HyperLink hlExportExcel;
        protected GridView grView;
        protected Label lblNumRec;
        protected ObjectDataSource ods;

        protected void grView_DataBound(object sender, EventArgs e) {
            if (grView.Rows.Count > 0) {
                LinkButton lnkBtn;
                // traduce le intestazioni
                foreach (TableCell tC in grView.HeaderRow.Cells) {
                    try {
                        lnkBtn = (LinkButton)tC.Controls[0];
                        lnkBtn.Text = traduci(lnkBtn.Text);
                    } catch { }
                }
                // Estimate that assumes full pages: 4 rows shown, PageSize 10 and 3 pages give 24.
                int tRec = grView.Rows.Count + (grView.PageSize * (grView.PageCount - 1));
                lblNumRec.Text = $"{grView.Rows.Count} records of ~ {tRec}";
            }
            else
                lblNumRec.Text = "";
        }

        protected override void Page_Load(object sender, EventArgs e) {
            base.Page_Load(sender, e);

            if (!Page.IsPostBack) {
                // work up
                hlExportExcel.Text = traduci("hlExportExcel");
                hlExportExcel.NavigateUrl = "~/ExcelExportMtzPrevPending.aspx";
                // accoda interventi pending
                try {
                    // Runs only on the first request, not on postbacks.
                    mtzProgr.obj.processaCodaMtzPro();
                }
                catch (Exception exc) {
                    // The failure is logged as BUG and the page still loads.
                    lg.scriviLog($"Non sono riuscito ad accodare gli interventi di mtz preventiva pending, errore:\r\n {exc}", tipoLog.BUG);
                }
            }
        }

        public void doUpdate() {
            checkFixOds();
        }

        // aggiorno oggetto datasource...
        private void checkFixOds() {
            // fisso parametri FILTRO
            ods.FilterExpression = "( codMacchina LIKE '%{0}%' OR nomeMacchina LIKE '%{0}%' OR descrizione LIKE '%{0}%' )";
            // controllo anche TIPO (idx)
            if (ML.isInSessionObject("idxTipo_filt")) {
                // {{1}} in an interpolated string yields a literal {1}, filled from the second
                // filter parameter.
                ods.FilterExpression = $"{ods.FilterExpression} AND (idxTipo = {{1}})";
            }

            // controllo anche Impianto (idx)
            if (ML.isInSessionObject("idxImpianto_filt")) {
                // The fixed indices let each clause be left out on its own: only a plant filter
                // gives "… AND (idxImpianto = {2})".
                ods.FilterExpression = $"{ods.FilterExpression} AND (idxImpianto = {{2}})";
            }

            // controllo anche Macchina (idx)
            if (ML.isInSessionObject("idxMacchina_filt")) {
                ods.FilterExpression = $"{ods.FilterExpression} AND (idxMacchina = {{3}})";
            }

            ods.DataBind();
        }

        // eventi page index
        protected void grView_PageIndexChanged(object sender, EventArgs e) {
            // A page change rebuilds the filter before the grid rebinds.
            doUpdate();
        }
    }
