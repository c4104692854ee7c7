using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// Plant list report page that offers a PDF download link and server-side printing.
/// </summary>
public class report_impianti : System.Web.UI.Page
{
    // Label di intestazione della pagina
    protected System.Web.UI.WebControls.Label lblIntestazioneReportImpianti;
    // Label di intestazione per il popup di stampa
    protected System.Web.UI.WebControls.Label lblPrintReportImpianti;
    // hyperlink per il download
    protected System.Web.UI.WebControls.HyperLink hlExportPdf;
    // Bottone di stampa
    protected System.Web.UI.WebControls.Button btnPrint;
    // lnkGuidaPerReport
    protected System.Web.UI.WebControls.HyperLink lnkGuidaPerReport;


    protected void Page_Load(object sender, EventArgs e)
    {
        // Both calls run on every request, so texts and the link are rebuilt on postbacks too.
        traduciObj();
        setDefaultValues();
    }

    /// <summary>
    /// overload funzione di traduzione
    /// </summary>
    /// <param name="lemma">lemma da tradurre</param>
    /// <returns>stringa con la traduzione</returns>
    public string traduci(object lemma)
    {
        return SteamWare.user_std.UtSn.Traduci(lemma.ToString());
    }

    /// <summary>
    /// traduce tutti i testi visibili nella pagina
    /// </summary>
    private void traduciObj()
    {
        lblPrintReportImpianti.Text = this.traduci("lblPrintReportImpianti");
        lblIntestazioneReportImpianti.Text = this.traduci("lblIntestazioneReportImpianti");
        lnkGuidaPerReport.Text = this.traduci("lnkGuidaPerReport");
        lnkGuidaPerReport.NavigateUrl = string.Format("~/help/{0}/index.html", SteamWare.user_std.UtSn.lingua);
    }

    /// <summary>
    /// imposta l'url di download del report
    /// </summary>
    private void setDefaultValues()
    {
        hlExportPdf.NavigateUrl = formattaUrl();
    }

    /// <summary>
    /// formatta url download
    /// </summary>
    /// <returns></returns>
    private string formattaUrl()
    {
        // The exportFormat1 setting must contain {0}, which receives the integer value of
        // repElenco.
        return string.Format(SteamWare.memLayer.ML.confReadString("exportFormat1"),
                                                                          Convert.ToInt32(reportRichiesto.repElenco)
                                                                          );

    }

    /// <summary>
    /// codice del bottone di stampa
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        // Prints the list report on the printer named by the stampanteRichiesteMtz setting. The
        // last argument is passed empty.
        reportPrinter.obj.printReport(reportRichiesto.repElenco, SteamWare.memLayer.ML.confReadString("stampanteRichiesteMtz"),"");
    }
}
