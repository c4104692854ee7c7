using System;

/// <summary>
/// Stampa dei report: rende il PDF con reportExporter e lo manda alla stampante indicata.
/// </summary>
public class reportPrinter
{
    public static readonly reportPrinter obj = new reportPrinter();

    /// <summary>
    /// stampa il report richiesto (idx: la richiesta, per il ticket)
    /// </summary>
    public void printReport(reportRichiesto rep, string stampante, string idx)
    {
        reportExporter rE = new reportExporter();
        if (rep == reportRichiesto.repTicket)
            rE.popolaPdfStream(rep, idx);
        else
            rE.popolaPdfStream(rep);
        Stampanti.Stampante.stampa(stampante, string.Format("WebGIM_{0}_{1}.{2}", rep, idx, rE.fileNameExtension), rE.renderedBytes);
    }
}
