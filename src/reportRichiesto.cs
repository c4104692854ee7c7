/// <summary>
/// report chiesti a ExportPdf.aspx (parametro tipo)
/// </summary>
public enum reportRichiesto : int
{
    repDettaglio = 0,
    repElenco = 1,
    repMTBFMTTR = 2,
    repTicket = 3,
}
