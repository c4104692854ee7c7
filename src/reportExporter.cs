/*
 * Builds PDF reports in memory and leaves the bytes in renderedBytes for the caller to send or
 * print. The three popolaPdfStream overloads choose the content: a period report for one user
 * (detail rows or MTBF/MTTR per machine), the plants with their machines, or a single request
 * ticket. Each overload fills a private pdfReport through titolo and then riga calls, and finishes
 * with salva. Before any text is drawn, pdfReport installs fontiDejaVu as PDFsharp's global font
 * resolver, so every page uses DejaVu Sans read from disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using SteamWare;
using GIM_data;

/// <summary>
/// Prepara i report PDF (dettaglio, elenco impianti, MTBF/MTTR, ticket richiesta) in renderedBytes.
/// </summary>
public class reportExporter
{
    public string mimeType { get; private set; } = "application/pdf";
    public string fileNameExtension { get; private set; } = "pdf";
    public byte[] renderedBytes { get; private set; } = new byte[0];

    /// <summary>
    /// report del periodo sulla selezione dell'utente (stati, impianti, macchine)
    /// </summary>
    public void popolaPdfStream(reportRichiesto rep, intervalloDate periodo, string username, bool onlyMacchFerm, bool mtzPrev)
    {
        var righe = new GIM_data.DS_applicazioneTableAdapters.v_intervExpTableAdapter().getReport(username, periodo.inizio, periodo.fine, onlyMacchFerm, mtzPrev);
        // The end of the interval is shown one day earlier, so an interval ending at midnight
        // after the last day prints that last day.
        string sottotitolo = string.Format("{0:dd/MM/yyyy} - {1:dd/MM/yyyy}", periodo.inizio, periodo.fine.AddDays(-1));
        var pdf = new pdfReport();
        if (rep == reportRichiesto.repMTBFMTTR)
        {
            pdf.titolo("MTBF / MTTR", sottotitolo);
            // The whole interval length is the available time; for example, 30 days gives 720
            // hours.
            double oreTot = (periodo.fine - periodo.inizio).TotalHours;
            pdf.riga(new[] { 0, 80, 250, 310, 410 }, true, "Macchina", "Descrizione", "Guasti", "MTBF (h)", "MTTR (h)");
            // ogni macchina scelta dall'utente, anche senza guasti nel periodo
            var guasti = righe.ToLookup(r => r.idxMacchina);
            // Lines follow the machines returned by getByUtente; rows for machines outside that
            // list are not printed.
            foreach (var macc in TA_app.obj.taMacchine.getByUtente(username))
            {
                var calc = calcolaMtbfMttr(guasti[macc.idxMacchina].Select(r => Tuple.Create(r.fermaDalle, r.fineLavori)), oreTot);
                pdf.riga(new[] { 0, 80, 250, 310, 410 }, false, macc.codMacchina, macc.nomeMacchina, calc.Item1.ToString(),
                    calc.Item2.ToString("0.0"), calc.Item3.ToString("0.0"));
            }
        }
        else
        {
            pdf.titolo("Dettaglio richieste di manutenzione", sottotitolo);
            pdf.riga(new[] { 0, 45, 110, 170, 250, 320 }, true, "Num", "Data", "Impianto", "Macchina", "Stato", "Descrizione");
            foreach (var r in righe)
            {
                pdf.riga(new[] { 0, 45, 110, 170, 250, 320 }, false, r.numIntMtz.ToString(), r.dataRichiesta.ToString("dd/MM/yyyy"),
                    r.codImpianto, r.codMacchina, r.descrStato, r.descrizione);
            }
        }
        renderedBytes = pdf.salva();
    }

    /// <summary>
    /// elenco impianti con le loro macchine
    /// </summary>
    public void popolaPdfStream(reportRichiesto rep)
    {
        var pdf = new pdfReport();
        pdf.titolo("Elenco impianti e macchine", DateTime.Today.ToString("dd/MM/yyyy"));
        // All machines are loaded once and then filtered per plant in memory, instead of one query
        // per plant.
        var macchine = TA_app.obj.taMacchine.GetData();
        foreach (var imp in TA_app.obj.taImpianti.GetData())
        {
            pdf.riga(new[] { 0, 80 }, true, imp.codImpianto, imp.descrizione);
            foreach (var m in macchine.Where(m => m.idxImpianto == imp.idxImpianto))
                pdf.riga(new[] { 20, 100, 260, 360 }, false, m.codMacchina, m.nomeMacchina, m.modello, m.matricola);
        }
        renderedBytes = pdf.salva();
    }

    /// <summary>
    /// ticket di una richiesta
    /// </summary>
    public void popolaPdfStream(reportRichiesto rep, string idx)
    {
        var pdf = new pdfReport();
        // idx must be an integer string. Indexing [0] throws when no row matches it.
        var r = new GIM_data.DS_applicazioneTableAdapters.v_intervExpTableAdapter().getByIdx(Convert.ToInt32(idx))[0];
        pdf.titolo(string.Format("Richiesta di manutenzione n. {0}", r.numIntMtz), r.dataRichiesta.ToString("dd/MM/yyyy HH:mm"));
        int[] col = { 0, 140 };
        pdf.riga(col, false, "Impianto", r.codImpianto + " " + r.descrImpianto);
        pdf.riga(col, false, "Macchina", r.codMacchina + " " + r.nomeMacchina);
        pdf.riga(col, false, "Stato", r.descrStato);
        pdf.riga(col, false, "Priorità", r.descrPriorita);
        pdf.riga(col, false, "Tipo guasto", r.descrTipo);
        pdf.riga(col, false, "Ambito", r.descrAmbito);
        pdf.riga(col, false, "Richiedente", r.richiedente);
        pdf.riga(col, false, "Macchina ferma", r.isFermo ? string.Format("{0:dd/MM/yyyy HH:mm}", r.fermaDalle) : "no");
        pdf.riga(col, false, "Descrizione", r.descrizione);
        pdf.riga(col, false, "Operatore", r.operatore);
        pdf.riga(col, false, "Lavoro eseguito", r.lavoroEseguito);
        renderedBytes = pdf.salva();
    }

    /// <summary>
    /// numero guasti, MTBF (ore di funzionamento nel periodo / guasti) e MTTR (media tra fermo e fine lavori)
    /// </summary>
    public static Tuple<int, double, double> calcolaMtbfMttr(IEnumerable<Tuple<DateTime?, DateTime?>> fermoFine, double orePeriodo)
    {
        var guasti = fermoFine.ToList();
        // Only failures that have both a stop time and an end time count as repairs. Incomplete
        // ones still count as failures below.
        var riparazioni = guasti.Where(g => g.Item1.HasValue && g.Item2.HasValue).Select(g => (g.Item2.Value - g.Item1.Value).TotalHours).ToList();
        double mttr = riparazioni.Count > 0 ? riparazioni.Average() : 0;
        // For example, 720 hours with two failures, only one of them closed after 3 hours, gives
        // MTTR 3 and MTBF (720 - 3) / 2 = 358.5. With no failures, MTBF is the whole period.
        double mtbf = guasti.Count > 0 ? (orePeriodo - riparazioni.Sum()) / guasti.Count : orePeriodo;
        return Tuple.Create(guasti.Count, mtbf, mttr);
    }

    /// <summary>
    /// documento PDF a righe di testo in colonne, con nuova pagina quando quella corrente è piena
    /// </summary>
    private class pdfReport
    {
        /// <summary>
        /// The single document being built. gfx draws on its current page, and y is the baseline of
        /// the next line in points from the top.
        /// </summary>
        readonly PdfDocument doc = new PdfDocument();
        XGraphics gfx;
        double y;
        readonly XFont font, fontB, fontT;

        public pdfReport()
        {
            // Must run before the first XFont is created, so that PDFsharp resolves "DejaVu Sans"
            // through fontiDejaVu.
            fontiDejaVu.registra();
            font = new XFont("DejaVu Sans", 8);
            fontB = new XFont("DejaVu Sans", 8, XFontStyleEx.Bold);
            fontT = new XFont("DejaVu Sans", 14, XFontStyleEx.Bold);
            nuovaPagina();
        }

        void nuovaPagina()
        {
            // The previous page's graphics are released before drawing moves to the new page; on
            // the first call gfx is still null.
            gfx?.Dispose();
            gfx = XGraphics.FromPdfPage(doc.AddPage());
            y = 40;
        }

        public void titolo(string testo, string sottotitolo)
        {
            gfx.DrawString(testo, fontT, XBrushes.Black, 40, y);
            y += 16;
            gfx.DrawString(sottotitolo, font, XBrushes.Black, 40, y);
            y += 20;
        }

        public void riga(int[] colonne, bool grassetto, params string[] valori)
        {
            // The page check runs only here, before a line is drawn. titolo draws without it and
            // is called once, at the top of the first page.
            if (y > 800) nuovaPagina();
            for (int i = 0; i < valori.Length; i++)
            {
                string v = (valori[i] ?? "").Replace("\r", " ").Replace("\n", " ");
                // The column width runs up to the next column's start, or to 515 for the last
                // column, minus a 4-point gap. With {0, 45, ...} the first column gets 41 points;
                // a last column at 320 gets 191.
                double larg = (i + 1 < colonne.Length ? colonne[i + 1] - colonne[i] : 515 - colonne[i]) - 4;
                while (v.Length > 1 && gfx.MeasureString(v, font).Width > larg) v = v.Substring(0, v.Length - 1);
                gfx.DrawString(v, grassetto ? fontB : font, XBrushes.Black, 40 + colonne[i], y);
            }
            y += 12;
        }

        public byte[] salva()
        {
            // Disposing the graphics of the last page is required before PDFsharp can save the
            // document.
            gfx.Dispose();
            using (var ms = new MemoryStream())
            {
                // false keeps the MemoryStream open, so that ToArray can read it afterwards.
                doc.Save(ms, false);
                return ms.ToArray();
            }
        }
    }

    /// <summary>
    /// i font dei PDF: DejaVu Sans della macchina (fonts-dejavu-core)
    /// </summary>
    private class fontiDejaVu : IFontResolver
    {
        const string cartella = "/usr/share/fonts/truetype/dejavu/";
        static readonly object blocco = new object();

        public static void registra()
        {
            lock (blocco)
            {
                // The lock and the type check install a single resolver, even when several reports
                // start at the same time.
                if (!(GlobalFontSettings.FontResolver is fontiDejaVu)) GlobalFontSettings.FontResolver = new fontiDejaVu();
            }
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
        {
            // Every family resolves to the regular or bold DejaVu face, and the italic flag is not
            // used. The face name becomes the file name in GetFont.
            return new FontResolverInfo(isBold ? "DejaVuSans-Bold" : "DejaVuSans");
        }

        public byte[] GetFont(string faceName)
        {
            // "DejaVuSans-Bold" reads DejaVuSans-Bold.ttf from that folder; File.ReadAllBytes
            // throws if the file is missing.
            return File.ReadAllBytes(cartella + faceName + ".ttf");
        }
    }
}
