/*
 * Exercises the planned-maintenance page: the programme list with its plant and machine filters,
 * the new-programme form, mass editing, the due-dates list, the queue that turns past due dates
 * into requests, and the Excel exports. Each test inserts its own plant, machines and programmes
 * with Db and opens the page through Pagina, narrowed to that plant so record counts include only
 * its rows. Form fields and postback targets are full control names built from the F, E, D and
 * Cerca prefixes. Dates are relative to the database's current_date held in Oggi, and the rows a
 * test creates are left in place, kept apart by Unico.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace GIM.Tests
{
    public class MtzProgTests
    {
        /// <summary>
        /// Full control-name prefixes of the filter, list and detail controls and of the search
        /// box; a control's name is its prefix plus its own id.
        /// </summary>
        const string F = "ctl00$ContentPlaceHolder1$mod_filtraMtzProg1$";
        const string E = "ctl00$ContentPlaceHolder1$mod_elencoMtzProg1$";
        const string D = "ctl00$ContentPlaceHolder1$mod_dettMtzProg1$";
        const string Cerca = "ctl00$Mod_ricercaGenerica1$";
        /// <summary>
        /// Hex of the clock ticks when the class is first used, combined with the counter n in
        /// Unico so each value differs within a run and across runs.
        /// </summary>
        static readonly string Uid = DateTime.Now.Ticks.ToString("x");
        static int n;
        /// <summary>
        /// The database's date, so the expectations follow the same day that the SQL and the queue
        /// use rather than the test machine's clock.
        /// </summary>
        static readonly DateTime Oggi = (DateTime)Db.Scalar("select current_date");

        /// <summary>
        /// E.g. "I" + Uid + "_1", then "_2", with the counter shared by all tests of the class.
        /// </summary>
        static string Unico(string pref) => pref + Uid + "_" + ++n;
        static int Num(string sql, params object[] a) => Convert.ToInt32(Db.Scalar(sql, a));

        static int Impianto() => Num("insert into anagimpianti (codimpianto, descrizione) values (@p0, 'Mtz') returning idximpianto", Unico("I"));
        static int Macchina(int imp) => Num("insert into macchine (idximpianto, codmacchina, nomemacchina) values (@p0, @p1, 'Mtz') returning idxmacchina", imp, Unico("M"));

        /// <summary>
        /// Inserts a programme and returns its key; by default it is monthly ("M") with cadence 1,
        /// priority 1, type 1 and no machine stop.
        /// </summary>
        static int Programma(int macc, DateTime inizio, string descr, string freq = "M", int cad = 1, int prior = 1, int tipo = 1, bool fermo = false) =>
            Num("insert into mtzprogrammata (idxmacchina, inizio, codfrequenza, cadenza, descrizione, idxpriorita, isfermo, idxtipo) " +
                "values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7) returning idxintpro", macc, inizio, freq, cad, descr, prior, fermo, tipo);

        /// <summary>
        /// Joins the editable columns with | in a fixed order: start, frequency, cadence,
        /// description, priority, stop flag and type; dates come out as yyyy-MM-dd and booleans as
        /// t or f, which the expected strings repeat.
        /// </summary>
        static object Campi(int pro) =>
            Db.Scalar("select concat_ws('|', inizio, codfrequenza, cadenza, descrizione, idxpriorita, isfermo, idxtipo) from mtzprogrammata where idxintpro = @p0", pro);

        // signed in, programmes page opened, the filters narrowed to one plant
        static Site Pagina(int imp)
        {
            var s = new Site();
            s.Get("");
            s.Get("mtzProg.aspx");
            // Filtering to the test's own plant keeps rows of other tests and earlier runs out of
            // the counts.
            Filtro(s, F + "mod_filtroImpianto$", imp);
            return s;
        }

        /// <summary>
        /// Ticks a filter's checkbox in one postback and picks the value in a second one; filtro is
        /// a control prefix ending in "$".
        /// </summary>
        static void Filtro(Site s, string filtro, int valore)
        {
            s.PostBack(filtro + "chkFilt", "", filtro + "chkFilt=on");
            s.PostBack(filtro + "dlFilt", "", filtro + "dlFilt=" + valore);
        }

        // the grid row (ctlNN) of a programme, "" when not listed
        static string Riga(Site s, int pro) => Regex.Match(s.Html, "grView_(ctl\\d+)_lblidxIntPro_\\d+\">" + pro + "<").Groups[1].Value;

        /// <summary>
        /// The record-counter text of a module, e.g. "2 records of ~ 2", or "" when the page has no
        /// such label.
        /// </summary>
        static string NumRec(Site s, string modulo) => Regex.Match(s.Html, modulo + "_lblNumRec\">([^<]*)<").Groups[1].Value;

        /// <summary>
        /// Takes the first select whose attributes end with the id suffix lista, spanning lines
        /// through Singleline up to its first &lt;/select&gt;, and returns its numeric option
        /// values in page order; an absent select gives an empty array.
        /// </summary>
        static string[] Opzioni(Site s, string lista) =>
            Regex.Matches(Regex.Match(s.Html, "<select[^>]*" + lista + "\".*?</select>", RegexOptions.Singleline).Value, "value=\"(\\d+)\"")
                .Cast<Match>().Select(m => m.Groups[1].Value).ToArray();

        [Fact]
        public void ProgrammeList_FiltersByPlantAndMachine_SelectsAndDeletes()
        {
            // Two machines on one plant, with one programme each; p2 on m2 is the one the machine
            // filter must hide.
            int imp = Impianto(), m1 = Macchina(imp), m2 = Macchina(imp);
            string descr = Unico("Lubrificazione dei cuscinetti del mandrino principale ");
            int p1 = Programma(m1, Oggi.AddDays(30), descr), p2 = Programma(m2, Oggi.AddDays(30), Unico("Filtri"));
            var s = Pagina(imp);
            Assert.Contains(">Programmi<", s.Html);
            Assert.Contains(">Prossima scadenza</a>", s.Html);
            Assert.Equal("2 records of ~ 2", NumRec(s, "mod_elencoMtzProg1"));
            // A description longer than 40 characters is shown cut to its first 40 plus "...".
            Assert.Contains(">" + descr.Substring(0, 40) + "...<", s.Html);

            s.PostBack(F + "mod_filtroMacchina$chkFilt", "", F + "mod_filtroMacchina$chkFilt=on");
            // The machine dropdown lists just the plant's two machines; both sides are sorted as
            // strings, so page order does not matter.
            Assert.Equal(new[] { m1.ToString(), m2.ToString() }, Opzioni(s, "mod_filtroMacchina_dlFilt").OrderBy(v => v));
            s.PostBack(F + "mod_filtroMacchina$dlFilt", "", F + "mod_filtroMacchina$dlFilt=" + m1);
            Assert.Equal("1 records of ~ 1", NumRec(s, "mod_elencoMtzProg1"));
            Assert.Equal("", Riga(s, p2));

            // lbSel selects the row, which then has class tab_attiva; newlines are replaced so the
            // non-greedy match can run from the row tag to its id cell.
            s.PostBack(E + "grView$" + Riga(s, p1) + "$lbSel");
            Assert.Matches("<tr class=\"tab_attiva\">.*?lblidxIntPro_\\d+\">" + p1 + "<", s.Html.Replace("\n", " "));
            // lbDel removes only p1: p2, hidden by the machine filter, stays in the table.
            s.PostBack(E + "grView$" + Riga(s, p1) + "$lbDel");
            Assert.Equal(0, Num("select count(*) from mtzprogrammata where idxintpro = @p0", p1));
            Assert.Equal("", Riga(s, p1));
            Assert.Equal(1, Num("select count(*) from mtzprogrammata where idxintpro = @p0", p2));
        }

        [Fact]
        public void NewProgramme_OneForTheSelectedMachine_EmptyDescriptionStops()
        {
            int imp = Impianto(), m1 = Macchina(imp), m2 = Macchina(imp);
            var s = Pagina(imp);
            // Opens the new-programme form, whose start date is today as dd/MM/yy and whose
            // priority defaults to the third option of its list.
            s.Post(E + "btnShowNew=x");
            Assert.Contains("value=\"" + Oggi.ToString("dd/MM/yy", CultureInfo.InvariantCulture) + "\"", s.Html);
            Assert.Equal(Opzioni(s, "dettMtzProg1_ddlPrior")[2], s.Fields()[D + "ddlPrior"]);
            // The form has its own plant filter; choosing the plant fills listMacchine with the
            // plant's two machines.
            Filtro(s, D + "mod_filtroImpianto$", imp);
            Assert.Equal(new[] { m1.ToString(), m2.ToString() }, Opzioni(s, "listMacchine").OrderBy(v => v));

            // an empty description is stopped in the browser by its validator
            Assert.Matches("rfvDescrizione.controltovalidate = \"[^\"]*txtDescrizione\"", s.Html);

            string descr = Unico("Nuovo");
            // One post sends the description, machine m2, frequency S and cadence 2, and presses
            // create; the create button is gone from the page afterwards.
            s.Post(D + "txtDescrizione=" + descr, D + "listMacchine=" + m2, D + "ddlFreq=S", D + "txtCadenza=2", D + "btnCreaMtzPro=x");
            Assert.DoesNotContain("btnCreaMtzPro", s.Html);
            // The single programme now on m2 must be listed, and m1 must have none, so the
            // programme is made only for the chosen machine.
            int pro = Num("select idxintpro from mtzprogrammata where idxmacchina = @p0", m2);
            Assert.NotEqual("", Riga(s, pro));
            // The third priority by key, the same default the form showed; the expected row is
            // today, S, 2, the description, that priority, no stop and type 1.
            int terza = Num("select idxpriorita from anagpriorita order by idxpriorita offset 2 limit 1");
            Assert.Equal($"{Oggi:yyyy-MM-dd}|S|2|{descr}|{terza}|f|1", Campi(pro));
            Assert.Equal(0, Num("select count(*) from mtzprogrammata where idxmacchina = @p0", m1));
        }

        [Fact]
        public void MassEdit_OverwritesOnlyTickedFieldsOfTickedRows_AndQueues()
        {
            int imp = Impianto(), m1 = Macchina(imp), m2 = Macchina(imp);
            string d1 = Unico("Massa"), d2 = Unico("Massa");
            // Both programmes start 30 days ahead: monthly, cadence 3, priority 1, type 4, with a
            // machine stop; p2's fields are kept to show it is untouched.
            int p1 = Programma(m1, Oggi.AddDays(30), d1, "M", 3, 1, 4, true), p2 = Programma(m2, Oggi.AddDays(30), d2, "M", 3, 1, 4, true);
            object prima2 = Campi(p2);
            var s = Pagina(imp);
            s.Post(E + "btnMassEdit=x");
            // The confirm button stays disabled until a field checkbox is ticked; ticking priority
            // enables it, and the start date is ticked too.
            Assert.Matches("name=\"[^\"]*btnEditConfirm\"[^>]*disabled", s.Html);
            s.PostBack(E + "chkPrior", "", E + "chkPrior=on");
            Assert.DoesNotMatch("name=\"[^\"]*btnEditConfirm\"[^>]*disabled", s.Html);
            s.PostBack(E + "chkInizioMtzPro", "", E + "chkInizioMtzPro=on");

            DateTime inizio = Oggi.AddDays(-14);
            // Only p1's row is ticked; priority 2 and a start 14 days ago are posted. p1 takes
            // both and keeps frequency, cadence, description, stop and type, while p2 stays as
            // before. The new start is already due and the next one is 3 months later, so exactly
            // one request is queued for p1.
            s.Post(E + "ddlPrior=2", E + "txtDataInizio=" + inizio.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture),
                E + "grView$" + Riga(s, p1) + "$chkSelect=on", E + "btnEditConfirm=x");
            Assert.Equal($"{inizio:yyyy-MM-dd}|M|3|{d1}|2|t|4", Campi(p1));
            Assert.Equal(prima2, Campi(p2));
            Assert.Equal(1, Num("select count(*) from interventimtz where idxintpro = @p0", p1));
            Assert.Contains(">" + d1 + "</td>", s.Html);
            // an impossible date leaves the row as it was, and the page says so
            s.Post(E + "txtDataInizio=31/02/2026", E + "grView$" + Riga(s, p1) + "$chkSelect=on", E + "btnEditConfirm=x");
            // 31 February does not exist, so p1 keeps the values of the first edit and the page
            // reports rows not updated.
            Assert.Equal($"{inizio:yyyy-MM-dd}|M|3|{d1}|2|t|4", Campi(p1));
            Assert.Contains("Alcune righe non sono state aggiornate", s.Html);
        }

        [Fact]
        public void DueDates_OfThePlant_NarrowedBySearchText()
        {
            int imp = Impianto(), m = Macchina(imp);
            string descr = Unico("Scadenze");
            // A weekly programme (S is 7 days, cadence 1) started 20 days ago is due at -20, -13
            // and -6; the next, +1, is in the future, so 3 due dates are pending and the latest
            // shown is 6 days ago.
            Programma(m, Oggi.AddDays(-20), descr, "S");
            var s = Pagina(imp);
            Assert.Contains(">Scadenze<", s.Html);
            Assert.Equal("3 records of ~ 3", NumRec(s, "mod_mtzPrevPending1"));
            Assert.Contains(">" + Oggi.AddDays(-6).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) + "</td>", s.Html);

            // Searching for the description keeps all three; a text that matches nothing leaves
            // the module without its record counter, so NumRec returns "".
            s.Post(Cerca + "txtCerca=" + descr, Cerca + "btnCerca=x");
            Assert.Equal("3 records of ~ 3", NumRec(s, "mod_mtzPrevPending1"));
            s.Post(Cerca + "txtCerca=" + Unico("nessuno"), Cerca + "btnCerca=x");
            Assert.Equal("", NumRec(s, "mod_mtzPrevPending1"));
        }

        [Fact]
        public void Queue_AtSignIn_OneRequestPerPastDueDate_NoDuplicateOnSecondRun()
        {
            int m = Macchina(Impianto());
            string descr = Unico("Coda");
            // Weekly, cadence 1, priority 2, type 3 and a machine stop, started 20 days ago.
            int pro = Programma(m, Oggi.AddDays(-20), descr, "S", 1, 2, 3, true);
            // Two separate sign-ins each process the queue; the second must not add requests for
            // dates already queued.
            new Site().Get("");
            new Site().Get("");
            const string sql = "select string_agg(concat_ws('|', datascadenza, idxambito, idxstato, idxmacchina, descrizione, idxpriorita, idxtipo, isfermo), ',' order by datascadenza) " +
                "from interventimtz where idxintpro = @p0";
            // One request per past due date (-20, -13, -6), each with scope 7 and state 1 and
            // copying machine, description, priority, type and stop flag; the programme's next due
            // date moves on to tomorrow.
            Assert.Equal(string.Join(",", new[] { -20, -13, -6 }.Select(g => $"{Oggi.AddDays(g):yyyy-MM-dd}|7|1|{m}|{descr}|2|3|t")), Db.Scalar(sql, pro));
            Assert.Equal(Oggi.AddDays(1), Db.Scalar("select prossimascadenza from v_mtzprogexp where idxintpro = @p0", pro));
        }

        [Fact]
        public void NextDueDate_MovesByFrequencyTimesCadence()
        {
            int m = Macchina(Impianto());
            // a unit of days and a unit of months
            var attesi = new[] { ("S", 2, Oggi.AddDays(14)), ("M", 2, Oggi.AddMonths(2)) };
            var pro = attesi.Select(a => Programma(m, Oggi, Unico("Freq"), a.Item1, a.Item2)).ToArray();
            // Runs the queue in process instead of through a sign-in.
            mtzProgr.obj.processaCodaMtzPro();
            for (int i = 0; i < pro.Length; i++)
            {
                Assert.Equal(attesi[i].Item3, Db.Scalar("select prossimascadenza from v_mtzprogexp where idxintpro = @p0", pro[i]));
                // Today's due date is queued as a request, and the next due date moves on by
                // frequency times cadence.
                Assert.Equal(Oggi, Db.Scalar("select max(datascadenza) from interventimtz where idxintpro = @p0", pro[i]));
            }
        }

        [Fact]
        public void Exports_FollowTheSessionFilters_AsXls()
        {
            int imp = Impianto(), m1 = Macchina(imp), m2 = Macchina(imp);
            string d1 = Unico("Export"), d2 = Unico("Export");
            // d1 has type 2 and d2 type 1, so the type filter set to 2 keeps d1 only.
            Programma(m1, Oggi.AddDays(-3), d1, "S", 1, 1, 2);
            Programma(m2, Oggi.AddDays(-3), d2, "S", 1, 1, 1);
            var s = Pagina(imp);
            Filtro(s, F + "mod_filtroTipo$", 2);
            // opened again with the filters held in session
            s.Get("mtzProg.aspx");
            Assert.Contains(">" + d1 + "<", s.Html);
            Assert.DoesNotContain(d2, s.Html);

            // Both exports apply the filters held in the session and are served as .xls
            // attachments; the programmes export is HTML beginning with a div.
            s.Get("ExcelExportMtzPrev.aspx");
            Assert.Contains("filename=SchemaInterventi.xls", s.Response.Content.Headers.GetValues("content-disposition").First());
            Assert.StartsWith("<div>", s.Html.Trim());
            Assert.Contains(">Prossima scadenza</th>", s.Html);
            Assert.Contains(">" + d1 + "<", s.Html);
            Assert.DoesNotContain(d2, s.Html);

            s.Get("ExcelExportMtzPrevPending.aspx");
            Assert.Contains("filename=InterventiProgrammati.xls", s.Response.Content.Headers.GetValues("content-disposition").First());
            Assert.Contains(">Scadenza</a>", s.Html);
            Assert.Contains(">" + d1 + "<", s.Html);
            Assert.DoesNotContain(d2, s.Html);
        }
    }
}
