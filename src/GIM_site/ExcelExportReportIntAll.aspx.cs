using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SteamWare;

namespace GIM_site
{
    public class ExcelExportReportIntAll : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected GridView grView;
        protected ObjectDataSource ods;
        protected HiddenField hfUsername;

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
                               "attachment; filename=WebGIM-Report_Interventi_Completo.xls");
            Response.Charset = "";
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            Response.ContentType = "application/vnd.xls";
            var stringWrite = new StringWriter();
            var htmlWrite = new HtmlTextWriter(stringWrite);

            // invio...
            grView.RenderControl(htmlWrite);
            Response.Write(stringWrite.ToString());
            Response.End();
        } // fine funz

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
                // aggiorno custom user
                hfUsername.Value = user_std.UtSn.userNameAD;

                // faccio successivi...
                aggiornamento();
                doExport();
            }
        } // fine sub

        public void aggiornamento()
        {
            // Paging off so every row is exported.
            grView.AllowPaging = false;

            // aggiorno DataSource del searching manager...
            ods.DataBind();

            // aggiorno listato...;
            grView.DataBind();
        } // fine metodo

        public string isMtzProg(object _isMtzProg)
        {
            // Values that cannot be converted, including DBNull, yield an empty cell; true yields
            // "X".
            bool isProg = false;
            string rVal = "";

            try
            {
                isProg = Convert.ToBoolean(_isMtzProg);
            }
            catch
            {
                
            }
    
            // calcolo
            if (isProg)
            {
                rVal = "X";
            }

            // ritorno risultato
            return rVal;

        }
    }
}
