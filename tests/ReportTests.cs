/*
 * Tests the report pages, the PDF, Excel and CSV exports, and the report data layer. Signed-in
 * tests use a user created with the GIM_USER right and logged in as GIM\name, so the filter rows
 * in filtsta, filtimp and filtmac, keyed by username, belong only to that user. Other tests insert
 * those filter rows through the TA_app table adapters and call v_intervExpTableAdapter.getReport
 * and reportExporter.calcolaMtbfMttr directly. PDFs are checked by content type, attachment name
 * and %PDF header, and one test inflates the page streams to read the drawn text. Created rows are
 * not removed.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using GIM_data.DS_applicazioneTableAdapters;
using Xunit;

namespace GIM.Tests
{
    public class ReportTests
    {
        /// <summary>
        /// Full control-name prefix of the report controls on the analysis page.
        /// </summary>
        const string P = "ctl00$ContentPlaceHolder1$mod_reportInterventi1$";
        static readonly string Uid = DateTime.Now.Ticks.ToString("x");
        static int n;

        /// <summary>
        /// E.g. "rep" + Uid + "_1", with the counter shared by all tests of the class.
        /// </summary>
        static string Unico(string pref) => pref + Uid + "_" + ++n;

        // a new signed-in user with the plain right, so its filter rows are its own
        static Site Utente(out string nome)
        {
            // A user row plus a GIM_USER right, then a Site acting as GIM\name; requesting the
            // root signs it in.
            nome = Unico("rep");
            Db.Exec("insert into utente (dominio, username, cognome, nome) values ('GIM', @p0, 'Test', 'Report')", nome);
            Db.Exec("insert into diritti (username, cdc, modulo, cod_funzione) values (@p0, 'GIM', 'GIM', 'GIM_USER')", nome);
            var s = new Site("GIM\\" + nome);
            s.Get("");
            return s;
        }

        static int Impianto() =>
            Convert.ToInt32(Db.Scalar("insert into anagimpianti (codimpianto, descrizione) values (@p0, 'Report') returning idximpianto", Unico("I")));

        static int Macchina(int imp) =>
            Convert.ToInt32(Db.Scalar("insert into macchine (idximpianto, codmacchina, nomemacchina) values (@p0, @p1, 'Report') returning idxmacchina", imp, Unico("M")));

        /// <summary>
        /// Inserts a request with priority, type and scope 1 and returns its number; isfermo is
        /// true exactly when a stop time is given, so passing fermo marks the machine stopped.
        /// </summary>
        static int Richiesta(int macc, int stato, DateTime data, DateTime? fermo = null, DateTime? fine = null, int? pro = null, string descr = "r") =>
            Convert.ToInt32(Db.Scalar("insert into interventimtz (idxmacchina, idxstato, idxpriorita, idxtipo, idxambito, descrizione, datarichiesta, isfermo, fermadalle, finelavori, idxintpro) " +
                "values (@p0, @p1, 1, 1, 1, @p2, @p3, @p4, @p5, @p6, @p7) returning numintmtz", macc, stato, descr, data, fermo.HasValue, fermo, fine, pro));

        /// <summary>
        /// A programme with the first frequency code the table returns and a start in 2099; only
        /// its key is used, to mark requests as preventive.
        /// </summary>
        static int Programma(int macc) =>
            Convert.ToInt32(Db.Scalar("insert into mtzprogrammata (idxmacchina, inizio, codfrequenza, descrizione, idxpriorita, idxtipo) " +
                "select @p0, date '2099-01-01', codfrequenza, 'Report', 1, 1 from anagfrequenze limit 1 returning idxintpro", macc));

        /// <summary>
        /// The href of the element whose id ends with id, HTML-decoded so &amp;amp; becomes &amp;;
        /// it relies on id coming before href in the tag and returns "" when absent.
        /// </summary>
        static string Link(Site s, string id) => WebUtility.HtmlDecode(Regex.Match(s.Html, "id=\"[^\"]*" + id + "\"[^>]*href=\"([^\"]*)\"").Groups[1].Value);

        // the user's filter rows: states|plants|machines
        static string Filtri(string u) => Convert.ToString(Db.Scalar("select concat_ws('|', (select string_agg(idxstato::text, ',' order by 1) from filtsta where usernamead = @p0), " +
            "(select string_agg(idximpianto::text, ',' order by 1) from filtimp where usernamead = @p0), (select string_agg(idxmacchina::text, ',' order by 1) from filtmac where usernamead = @p0))", u));

        /// <summary>
        /// The attachment file name from the Content-Disposition header.
        /// </summary>
        static string Allegato(Site s) => s.Response.Content.Headers.ContentDisposition.FileName;

        static void Pdf(Site s, string url, string nome)
        {
            s.Get(url);
            Assert.Equal("application/pdf", s.Response.Content.Headers.ContentType.MediaType);
            // Each PDF must come as an attachment named "WebGIM_" + nome + ".pdf", with a body
            // starting %PDF.
            Assert.Equal("WebGIM_" + nome + ".pdf", Allegato(s));
            Assert.StartsWith("%PDF", s.Html);
        }

        // a new plant and machine, then the analysis page opened by a new user
        static Site Analisi(out string user, out int imp, out int macc)
        {
            // The plant and machine exist before the user opens the page, so they appear in its
            // lists and default filters.
            imp = Impianto();
            macc = Macchina(imp);
            var s = Utente(out user);
            s.Get("report_analisi.aspx");
            return s;
        }

        [Fact]
        public void Analisi_ListsRewriteFiltersAndLinks()
        {
            var s = Analisi(out string user, out int imp, out int macc);
            // Opening the page writes default filters: states 1,2,3 and a plant list that includes
            // the new plant, possibly after other ids, e.g. "1,2,3|…,imp|…".
            Assert.Matches($"^1,2,3\\|([0-9,]*,)?{imp}[,|]", Filtri(user));
            // The detail PDF link carries tipo=0, two 10-character ISO dates, the username and
            // both flags false.
            Assert.Matches("tipo=0&inizio=[-0-9]{10}&fine=[-0-9]{10}&username=" + user + "&mtzPrev=false&onlyMacchFerm=false$", Link(s, "hlElencoInterventi_Pdf"));
            Assert.EndsWith("Reports/WebGIM_PivotExcel.xlsx", Link(s, "hlExcelPowerPivot"));

            // One checkbox postback sending the plant, machine and state lists replaces the stored
            // filters with exactly 2, imp and macc, and turns onlyMacchFerm on in the links.
            s.PostBack(P + "chkShowOnlyMacchFerma", "", P + "chkShowOnlyMacchFerma=on", P + "listImpianti=" + imp, P + "listMacchine=" + macc, P + "listaStati=2");
            Assert.Equal($"2|{imp}|{macc}", Filtri(user));
            Assert.Matches("tipo=2&.*&onlyMacchFerm=true$", Link(s, "hlMTBF_MTTR_Pdf"));

            // The second format option, PRO, switches the pivot link to the PowerPivot workbook.
            s.PostBack(P + "rblFormato$1", "", P + "rblFormato=PRO");
            Assert.EndsWith("Reports/WebGIM_PowerPivot.xlsx", Link(s, "hlExcelPowerPivot"));
        }

        [Fact]
        public void Pdf_ReportsAreAttachments()
        {
            var s = Analisi(out string user, out int imp, out int macc);
            // A stopped request on the machine gives the ticket export, tipo 3, a record to print.
            int num = Richiesta(macc, 1, DateTime.Now, DateTime.Now);
            string deta = Link(s, "hlElencoInterventi_Pdf"), mtbf = Link(s, "hlMTBF_MTTR_Pdf");
            Pdf(s, deta, "DETA");
            Pdf(s, mtbf, "MTBF_MTTR");
            Pdf(s, "ExportPdf.aspx?tipo=3&idx=" + num, "TICK");
        }

        [Fact]
        public void Impianti_LinkAndPrint()
        {
            var s = Utente(out _);
            s.Get("report_impianti.aspx");
            Assert.Contains("Elenco impianti e macchine", s.Html);
            // From the test output folder up, the first folder holding src/Web.config is the site,
            // and its print spool folder lies under App_Data.
            string spool = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(spool, "src/Web.config"))) spool = Path.GetDirectoryName(spool);
            spool = Path.Combine(spool, "src/App_Data/spool/StampanteManutenzione");
            // Files already in the spool are excluded, so the single new file must be the one just
            // printed.
            var prima = Directory.Exists(spool) ? Directory.GetFiles(spool) : new string[0];

            s.Post(s.NameOf("btnPrint") + "=Print");
            var nuovi = Directory.GetFiles(spool).Except(prima).ToList();
            Assert.Single(nuovi);
            Assert.EndsWith("WebGIM_repElenco_.pdf", nuovi[0]);
            Assert.StartsWith("%PDF", File.ReadAllText(nuovi[0]));

            // The page is reloaded before its export link is read and downloaded.
            s.Get("report_impianti.aspx");
            Pdf(s, Link(s, "hlExportPdf"), "LIST");
        }

        [Fact]
        public void Periodo_TypedAndEmptiedDates()
        {
            var s = new Site();
            s.Get("report_periodoAnalisi.aspx");
            string ini = s.NameOf("txtInizio"), fin = s.NameOf("txtFine");
            // A typed 5/2/2025 comes back as 05/02/2025, and emptying the start date makes the
            // page show today's date while the end date is kept.
            s.PostBack(ini, "", ini + "=5/2/2025", fin + "=20/03/2025");
            Assert.Contains("value=\"05/02/2025\"", s.Html);
            s.PostBack(ini, "", ini + "=");
            Assert.Contains("value=\"" + DateTime.Today.ToString("dd/MM/yyyy") + "\"", s.Html);
            Assert.Contains("value=\"20/03/2025\"", s.Html);
            // a preset: last month
            DateTime mese = DateTime.Today.AddDays(1 - DateTime.Today.Day).AddMonths(-1);
            string dd = s.NameOf("DropDownList1");
            s.PostBack(dd, "", dd + "=7_last_month");
            Assert.Contains($"value=\"{mese:dd/MM/yyyy}\"", s.Html);
            Assert.Contains($"value=\"{mese.AddMonths(1).AddDays(-1):dd/MM/yyyy}\"", s.Html);
        }

        [Fact]
        public void AllDataCsv_OneLineARow()
        {
            int macc = Macchina(Impianto());
            // The description holds CR LF, a semicolon and quotes; in the CSV the line break must
            // become one space and the quotes must be doubled inside a quoted field, so the
            // request stays on one line that starts with its number.
            int num = Richiesta(macc, 1, DateTime.Now, descr: "prima\r\nseconda; \"terza\"");
            var s = Utente(out _);
            s.Get("GIM_site/ExcelExportAllData.aspx");
            Assert.Equal("WebGIM_AllData.csv", Allegato(s));
            var righe = s.Html.Split('\n');
            Assert.StartsWith("numIntMtz;dataRichiesta;richiedente;", righe[0]);
            Assert.Contains(";\"prima seconda; \"\"terza\"\"\";", righe.Single(r => r.StartsWith(num + ";")));
        }

        [Fact]
        public void ExcelReportInt_SelectionWithPreventiveMark()
        {
            var s = Analisi(out _, out _, out int macc);
            // prev is linked to a programme and gets X in the last column, norm (state 3) gets an
            // empty one, and annullata (state 4) is left out of the file.
            int prev = Richiesta(macc, 1, new DateTime(2020, 1, 1), pro: Programma(macc));
            int norm = Richiesta(macc, 3, DateTime.Now), annullata = Richiesta(macc, 4, DateTime.Now);
            s.Get("GIM_site/ExcelExportReportIntAll.aspx");
            Assert.Equal("WebGIM-Report_Interventi_Completo.xls", Allegato(s));
            Assert.Matches($"<td>{prev}</td>(<td>[^<]*</td>)*<td>X</td>\\s*</tr>", s.Html);
            Assert.Matches($"<td>{norm}</td>(<td>[^<]*</td>)*<td></td>\\s*</tr>", s.Html);
            Assert.DoesNotContain($"<td>{annullata}</td>", s.Html);
        }

        /// <summary>
        /// Stores a report filter for user through the table adapters: one row per state and per
        /// machine, plus one plant.
        /// </summary>
        static void Filtra(string user, int[] stati, int imp, params int[] macchine)
        {
            foreach (int x in stati) TA_app.obj.taFiltSta.Insert(user, x);
            TA_app.obj.taFiltImp.Insert(user, imp);
            foreach (int x in macchine) TA_app.obj.taFiltMac.Insert(user, x);
        }

        [Fact]
        public void MtbfMttr_FromStopAndEndTimes()
        {
            // The user is only a key for the filter rows; no sign-in is needed to call the data
            // layer.
            string user = Unico("u");
            int imp = Impianto(), macc = Macchina(imp);
            DateTime g = new DateTime(2025, 3, 1);
            // Three stops on the machine in state 3: 08–10 (2 h), 14–15 (1 h), and a whole day
            // from 2 March.
            Richiesta(macc, 3, g.AddHours(8), g.AddHours(8), g.AddHours(10));
            Richiesta(macc, 3, g.AddHours(14), g.AddHours(14), g.AddHours(15));
            Richiesta(macc, 3, g.AddDays(1), g.AddDays(1), g.AddDays(2));
            Filtra(user, new[] { 3 }, imp, macc);

            // Over the period from 1 to 2 March only the first two stops count. calcolaMtbfMttr
            // with 24 hours gives 2 failures, MTBF (24 - 3) / 2 = 10.5 and MTTR (2 + 1) / 2 = 1.5.
            var righe = new v_intervExpTableAdapter().getReport(user, g, g.AddDays(1), false, true);
            var r = reportExporter.calcolaMtbfMttr(righe.Select(x => Tuple.Create(x.fermaDalle, x.fineLavori)), 24);
            Assert.Equal(Tuple.Create(2, 10.5, 1.5), r);
        }

        // the texts drawn on the pages of a PDF (its deflated content streams), joined by |
        static string Testi(byte[] pdf)
        {
            // Code page 28591 maps each byte to one character, so a regex match index equals a
            // byte offset in the PDF.
            var latin1 = Encoding.GetEncoding(28591);
            string testi = "";
            // For each Flate stream the data starts right after the stream line; the two skipped
            // bytes are the zlib header that DeflateStream does not read. The text shown with Tj
            // inside parentheses is collected, with the texts of one stream joined by |.
            foreach (Match m in Regex.Matches(latin1.GetString(pdf), "<</Length (\\d+)/Filter/FlateDecode>>\\s*stream\r?\n"))
                using (var z = new StreamReader(new DeflateStream(new MemoryStream(pdf, m.Index + m.Length + 2, int.Parse(m.Groups[1].Value) - 2), CompressionMode.Decompress), latin1))
                    testi += string.Join("|", Regex.Matches(z.ReadToEnd(), "\\((.*?)\\) Tj").Cast<Match>().Select(t => t.Groups[1].Value));
            return testi;
        }

        [Fact]
        public void MtbfMttrPdf_ListsEveryChosenMachine()
        {
            string user = Unico("u");
            int imp = Impianto(), m1 = Macchina(imp), m2 = Macchina(imp);
            DateTime g = new DateTime(2025, 3, 1);
            Richiesta(m1, 3, g.AddHours(8), g.AddHours(8), g.AddHours(10));
            Filtra(user, new[] { 3 }, imp, m1, m2);
            var s = new Site();
            // The MTBF/MTTR PDF for 1 to 2 March, preventive work included, for the user's
            // filters.
            s.Get("ExportPdf.aspx?tipo=2&inizio=2025-03-01&fine=2025-03-02&mtzPrev=true&onlyMacchFerm=false&username=" + user);
            string testi = Testi(s.Response.Content.ReadAsByteArrayAsync().Result);
            // code (cut to its column), name, failures, MTBF, MTTR
            Assert.Contains("|Report|1|22,0|2,0", testi);
            // m1's single 2 h stop gives MTBF (24 - 2) / 1 = 22,0 and MTTR 2,0, while m2, with no
            // failures, shows the whole 24 h as MTBF and 0,0 MTTR, both with a decimal comma.
            Assert.Contains("|Report|0|24,0|0,0", testi);
        }

        [Fact]
        public void Dettaglio_Selection()
        {
            string user = Unico("u");
            int p1 = Impianto(), p2 = Impianto(), m1 = Macchina(p1), m2 = Macchina(p2), m3 = Macchina(p1);
            DateTime g = new DateTime(2025, 4, 1);
            // ferma is stopped in state 1, marcia is in state 2 without a stop, and prev is
            // stopped and linked to a programme. The other four fall outside the filters or the
            // period: m2 is on an unfiltered plant, m3 is not a chosen machine, one request has
            // state 4, and one is requested the next day.
            int ferma = Richiesta(m1, 1, g, g), marcia = Richiesta(m1, 2, g), prev = Richiesta(m1, 1, g, g, pro: Programma(m1));
            Richiesta(m2, 1, g, g); Richiesta(m3, 1, g, g); Richiesta(m1, 4, g, g); Richiesta(m1, 1, g.AddDays(1), g);
            Filtra(user, new[] { 1, 2 }, p1, m1, m2);

            // Lists the matching request numbers, sorted and joined by commas, for one choice of
            // the only-stopped and include-preventive flags.
            Func<bool, bool, string> rep = (soloFerme, mtzPrev) => string.Join(",",
                new v_intervExpTableAdapter().getReport(user, g, g.AddDays(1), soloFerme, mtzPrev).Select(x => x.numIntMtz).OrderBy(x => x));
            Assert.Equal($"{ferma},{marcia},{prev}", rep(false, true));
            // Only-stopped drops marcia, and excluding preventive work drops prev.
            Assert.Equal($"{ferma},{prev}", rep(true, true));
            Assert.Equal($"{ferma},{marcia}", rep(false, false));
            Assert.Equal($"{ferma}", rep(true, false));
        }
    }
}
