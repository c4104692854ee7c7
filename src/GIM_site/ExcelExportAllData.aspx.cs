using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SteamWare;
using SteamWare.memLayer;
using static TA_app;
using GIM_data;

namespace GIM_site
{
    /// <summary>
    /// Function to export all data to a CSV file (configured separator)
    /// </summary>
    public class ExcelExportAllData : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;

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
        /// esegue l'export su csv
        /// </summary>
        private void doExportCsv()
        {
            // rinfresco dataset
            GIM_data.DS_applicazione.v_allDataDataTable dsData = TA_app.obj.taAllData.GetData();


            // inizio a creare il contenuto da inviare in output..
            var output = new StringBuilder();
            string separatore = ML.confReadString("separatoreCsv");
            List<string> intestazioniList = new List<string>();
            List<string> rowStringList = new List<string>();

            // riadatto listato...
            foreach (DataColumn c in dsData.Columns)
            {
                intestazioniList.Add(c.ColumnName);
            } // fine loop
            // The separator is read from configuration; the header line uses the raw column names.
            output.Append(string.Join(separatore, intestazioniList.ToArray())).Append("\n");

            foreach (DataRow r in dsData.Rows)
            {
                List<string> fields = new List<string>();
                foreach (DataColumn c in dsData.Columns)
                {
                    var item = r[c];
                    // aggiungo valore come stringa con pulizia eventuali "a capo"...
                    string valore = item.ToString().Replace("\n", " ").Replace("\r", "");
                    // tra virgolette se contiene separatore o virgolette
                    if (valore.Contains(separatore) || valore.Contains("\""))
                        valore = "\"" + valore.Replace("\"", "\"\"") + "\"";
                    fields.Add(valore);
                } // fine loop
                rowStringList.Add(string.Join(separatore, fields.ToArray()));

            } // fine loop

            // unisco le righe al resto dell'output...
            output.Append(string.Join("\n", rowStringList.ToArray()));


            // Clear any page markup so that only the CSV is sent. End stops the rest of the page
            // from rendering.
            Response.Clear();
            Response.AddHeader("content-disposition", "attachment; filename=WebGIM_AllData.csv");
            Response.ContentType = "text/csv";
            Response.Charset = "";
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            Response.Write(output.ToString());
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
            // All-data

            if (!Page.IsPostBack)
            {
                // Runs only on the first request, so opening the page downloads the file.
                doExportCsv();
            }
        } // fine sub
    }
}
