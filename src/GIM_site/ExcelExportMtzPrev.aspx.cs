using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SteamWare;
using SteamWare.memLayer;

namespace GIM_site
{
    public class ExcelExportMtzPrev : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected GridView grView;
        protected ObjectDataSource ods;

        /// <summary>
        /// traduco le intestazioni del gridview
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void grView_DataBound(Object sender, EventArgs e)
        {
            // nel caso ho la traduzione da fare...
            if (grView.Rows.Count > 0)
            {
                foreach (TableCell cella in grView.HeaderRow.Cells)
                {
                    // provo a tradurre se è una colonna con l'etichetta
                    try
                    {
                        // Header text is plain text because sorting produces no link in this
                        // export.
                        cella.Text = traduci(cella.Text);
                    }
                        // in caso di eccezione lo ignoro (è una colonna senza ctrl..uso l-title)
                    catch
                    {

                    }
                } // fine foreach
            } // fine if
        } // fine sub

        public string traduci(object lemma)
        {
            return user_std.UtSn.Traduci(lemma.ToString());
        } // fine

        /// <summary>
        /// fix x eliminare l'errore del page-layout
        /// </summary>
        /// <param name="control"></param>
        public override void VerifyRenderingInServerForm(Control control)
        {
        } // fine metodo

        /// <summary>
        /// esegue l'export
        /// </summary>
        private void doExport()
        {
            // apro la modalità...
            Response.Clear();
            Response.AddHeader("content-disposition",
                               "attachment; filename=SchemaInterventi.xls");
            Response.Charset = "";
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            // The body is the grid's HTML table sent under an xls name, which Excel opens as a
            // spreadsheet.
            Response.ContentType = "application/vnd.xls";
            var stringWrite = new StringWriter();
            var htmlWrite = new HtmlTextWriter(stringWrite);

            // invio...
            grView.RenderControl(htmlWrite);
            Response.Write(stringWrite.ToString());
            Response.End();
        }

        /// <summary>
        /// inizio...
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                aggiornamento();
                // Data must be bound before export renders the grid.
                doExport();
            }
        } // fine sub

        public void aggiornamento()
        {
            // Paging off so the export holds every row, not just one page.
            grView.AllowPaging = false;
            checkFixOds();

            // aggiorno DataSource del searching manager...
            ods.DataBind();

            // aggiorno listato...;
            grView.DataBind();
        } // fine metodo

        /// <summary>
        /// Effettua correzione pagina con filtrazioni...
        /// </summary>
        private void checkFixOds()
        {
            // filtro
            ods.FilterExpression =
                "( codMacchina LIKE '%{0}%' OR nomeMacchina LIKE '%{0}%' OR descrizione LIKE '%{0}%' )";


            if (ML.isInSessionObject("idxTipo_filt"))
            {
                // Clauses are appended only for the filters present in session; {1} and {2} are
                // filled from the filter parameters of ods.
                ods.FilterExpression += " AND (idxTipo = {1})";
            }

            if (ML.isInSessionObject("idxMacchina_filt"))
            {
                ods.FilterExpression += " AND (idxMacchina = {2})";
            }
        } // fine metodo
    }
}
