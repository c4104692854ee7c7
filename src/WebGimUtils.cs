using System;
using System.Globalization;

/// <summary>
/// funzioni di utilità del sito
/// </summary>
public static class WebGimUtils
{
    /// <summary>
    /// converte una data testuale nel formato indicato (es. dd/MM/yyyy) con la cultura data (es. it-IT)
    /// </summary>
    public static DateTime convDate(string testo, string formato, string cultura)
    {
        CultureInfo ci = new CultureInfo(cultura);
        DateTime res;
        if (DateTime.TryParseExact(testo.Trim(), formato, ci, DateTimeStyles.AllowWhiteSpaces, out res))
            return res;
        // formati non esatti (es. d/M/yy) letti con la cultura
        return DateTime.Parse(testo, ci);
    }
}
