/*
 * Produces a report download from query-string arguments. The tipo value picks the report,
 * reportExporter fills its byte buffer with the arguments that report needs, and the bytes are
 * written as an attachment whose MIME type and extension come from the exporter.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using SteamWare;
using SteamWare.memLayer;
using SteamWare.DataWrap;

public class ExportPdf : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        string nomeFile = "";

        string idx = Request.QueryString["idx"];
        string username = Request.QueryString["username"];
        intervalloDate periodo = new intervalloDate();
        // Missing parameters fall back through Convert: a null date becomes DateTime.MinValue, a
        // null tipo becomes 0 and null flags become false. Unparsable text throws FormatException.
        periodo.inizio = Convert.ToDateTime(Request.QueryString["inizio"]);
        periodo.fine = Convert.ToDateTime(Request.QueryString["fine"]);
        reportRichiesto rep = (reportRichiesto)Convert.ToInt32(Request.QueryString["tipo"]);
        bool onlyMacchFerm = Convert.ToBoolean(Request.QueryString["onlyMacchFerm"]);
        bool mtzPrev = Convert.ToBoolean(Request.QueryString["mtzPrev"]);

        reportExporter _rE = new reportExporter();
        // The list report needs only the report type and the ticket report only idx; detail and
        // MTBF/MTTR take the period, the user and both flags. An unmatched tipo leaves nomeFile
        // empty and calls no exporter method.
        switch (rep)
        {
            case reportRichiesto.repDettaglio:
                nomeFile = "DETA";
                // prepara lo stream:
                _rE.popolaPdfStream(rep, periodo, username, onlyMacchFerm, mtzPrev);
                break;
            case reportRichiesto.repElenco:
                nomeFile = "LIST";
                // prepara lo stream:
                _rE.popolaPdfStream(rep);
                break;
            case reportRichiesto.repMTBFMTTR:
                nomeFile = "MTBF_MTTR";
                // prepara lo stream:
                _rE.popolaPdfStream(rep, periodo, username, onlyMacchFerm, mtzPrev);
                break;
            case reportRichiesto.repTicket:
                nomeFile = "TICK";
                _rE.popolaPdfStream(rep, idx);
                break;
            default:
                break;
        }


        Response.Clear();
        // configura content type e nome file
        Response.ContentType = _rE.mimeType;
        // For a ticket report the file name becomes WebGIM_TICK followed by a dot and the
        // exporter's extension.
        Response.AddHeader("content-disposition", string.Format("attachment; filename=WebGIM_{0}.{1}", nomeFile, _rE.fileNameExtension));
        // render del contenuto del documento
        Response.BinaryWrite(_rE.renderedBytes);
        Response.End();
    }


}
