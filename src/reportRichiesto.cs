/// <summary>
/// report chiesti a ExportPdf.aspx (parametro tipo): i nomi che chiedono lo stesso report hanno lo stesso valore
/// </summary>
public enum reportRichiesto : int
{
    repDettaglio = 0,
    ReportInter_pdf = 0,
    repElenco = 1,
    repMTBFMTTR = 2,
    ReportMTBF_MTTR_pdf = 2,
    repTicket = 3,
    rptIntervMtz = 3,
}
