/*
 * Drives the maintenance request pages end to end through Site sessions against the running site
 * and its database. Helpers first insert plants, machines and requests straight into the tables.
 * The tests then sign in, open the insert, list and detail pages, and post forms and postbacks as
 * a browser would. Each test checks both the rendered HTML and the stored interventimtz row. Every
 * code and description carries a token unique to the run, so a search by that token narrows the
 * shared list to the rows the test just made.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace GIM.Tests
{
    public class RichiesteTests
    {
        /// <summary>
        /// C is the common prefix of the page's control names; I, E, F and M extend it for the
        /// insert, list, filter and detail modules, and V and W for the default and full form views
        /// inside the detail module.
        /// </summary>
        const string C = "ctl00$ContentPlaceHolder1$";
        const string I = C + "mod_insertRichiesta1$", E = C + "mod_elencoRichieste1$", F = C + "mod_filtraMtzProg$";
        const string M = C + "mod_dettaglioIntervento1$", V = M + "mod_dettInt_default$fvDett$", W = M + "mod_dettInt_full$fvDett$";
        const string Admin = "GIM\\admin", Utente = "GIM\\utente";
        /// <summary>
        /// Uid is the hex of the ticks at class load and n counts calls within the run. Unico("R")
        /// therefore gives "R" + Uid + "_1", then "_2", so reruns against the same database never
        /// collide on codes or search tokens.
        /// </summary>
        static readonly string Uid = DateTime.Now.Ticks.ToString("x");
        static readonly DateTime Oggi = DateTime.Today;
        static int n;

        static string Unico(string pref) => pref + Uid + "_" + ++n;
        static int Num(string sql, params object[] a) => Convert.ToInt32(Db.Scalar(sql, a));
        static int Impianto() => Num("insert into anagimpianti (codimpianto, descrizione) values (@p0, 'Richieste') returning idximpianto", Unico("R"));
        static int Macchina(int imp) => Num("insert into macchine (idximpianto, codmacchina, nomemacchina) values (@p0, @p1, 'Richieste') returning idxmacchina", imp, Unico("RM"));
        /// <summary>
        /// Defaults give an open request (state 1) of priority, type and scope 1. isfermo is true
        /// exactly when a stop time is given, and the generated request number is returned.
        /// </summary>
        static int Richiesta(int macc, string descr, int stato = 1, int tipo = 1, int ambito = 1, DateTime? fermo = null) =>
            Num("insert into interventimtz (idxmacchina, idxstato, idxpriorita, idxtipo, idxambito, descrizione, richiedente, isfermo, fermadalle) " +
                "values (@p0, @p1, 1, @p2, @p3, @p4, 'test', @p5, @p6) returning numintmtz", macc, stato, tipo, ambito, descr, fermo != null, fermo);
        /// <summary>
        /// concat_ws joins the chosen columns with '|', so a whole row is compared as one string;
        /// booleans come back as t or f. For example, "idxstato, datapresaincarico is not null"
        /// yields "2|t" once the request is taken in charge.
        /// </summary>
        static string Campi(int num, string colonne) => Convert.ToString(Db.Scalar("select concat_ws('|', " + colonne + ") from interventimtz where numintmtz = @p0", num));

        // signed in, request list opened and narrowed by the master's search box
        static Site Elenco(string utente, string testo)
        {
            var s = new Site(utente);
            // The root is loaded first, then the list, before searching.
            s.Get("");
            s.Get("elencoRichieste.aspx");
            // Post keeps every other field of the list page and sets only the master search text
            // and its button.
            s.Post("ctl00$Mod_ricercaGenerica1$txtCerca=" + testo, "ctl00$Mod_ricercaGenerica1$btnCerca=x");
            return s;
        }

        /// <summary>
        /// Each grid row starts with a Select$n link followed by the number cell, so a row
        /// "...Select$0...&lt;/a&gt;&lt;/td&gt;&lt;td&gt;42&lt;/td&gt;" yields 42. Numbers come
        /// back in page order, which the tests compare against newest-first expectations.
        /// </summary>
        static int[] Numeri(Site s) =>
            Regex.Matches(s.Html, "Select\\$\\d+[^<]*</a></td><td>(\\d+)</td>").Cast<Match>().Select(m => int.Parse(m.Groups[1].Value)).ToArray();

        /// <summary>
        /// The tempered pattern never crosses a &lt;/tr&gt;, so it returns just the row holding the
        /// number cell; the result is empty if no row shows it.
        /// </summary>
        static string Riga(Site s, int num) => Regex.Match(s.Html, "<tr>(?:(?!</tr>).)*<td>" + num + "</td>(?:(?!</tr>).)*</tr>", RegexOptions.Singleline).Value;

        /// <summary>
        /// The take-in-charge image button of that row; a disabled one carries aspNetDisabled in
        /// its tag.
        /// </summary>
        static string Bottone(Site s, int num) => Regex.Match(Riga(s, num), "<input[^>]*btnPrendeInCarico[^>]*>").Value;

        static void PrendeInCarico(Site s, int num)
        {
            // Fields skips image inputs, so the click is posted by hand as name.x and name.y
            // coordinates, the way a browser reports an image button.
            string nome = Regex.Match(Bottone(s, num), "name=\"([^\"]*)\"").Groups[1].Value;
            s.Post(nome + ".x=1", nome + ".y=1");
        }

        static void Filtro(Site s, string filtro, int valore)
        {
            // Two postbacks, the check box and then the list, each posted on the page the previous
            // one returned.
            s.PostBack(filtro + "chkFilt", "", filtro + "chkFilt=on");
            s.PostBack(filtro + "dlFilt", "", filtro + "dlFilt=" + valore);
        }

        [Fact]
        public void NuovaRichiesta_SalvataAperta_InCimaAllElenco()
        {
            int imp = Impianto(), macc = Macchina(imp);
            string descr = Unico("Perdita olio ");
            var s = new Site(Utente);
            s.Get("");
            s.Get("insertRichiesta.aspx");
            // The plant postback refills the machine list, which must then offer the new machine.
            s.PostBack(I + "ddlImpianto", "", I + "ddlImpianto=" + imp);
            Assert.Contains("value=\"" + macc + "\"", s.Html);

            // without a description the validator stops the save
            s.Post(I + "ddlMacchina=" + macc, I + "txtDescrizione=", I + "btnSave=x");
            // The empty description blocks the save, so the machine still has no request.
            Assert.Equal(0, Num("select count(*) from interventimtz where idxmacchina = @p0", macc));

            // Hour 7 and minute 30 make the stop time 07:30 today.
            s.Post(I + "ddlMacchina=" + macc, I + "ddlTipo=2", I + "ddlPriorita=2", I + "ddlAmbito=3", I + "txtDescrizione=" + descr, I + "chkFermo=on",
                I + "mod_dataOra1$txtData=" + Oggi.ToString("dd/MM/yyyy"), I + "mod_dataOra1$ddlOra=7", I + "mod_dataOra1$ddlMin=30", I + "btnSave=x");
            int num = Num("select numintmtz from interventimtz where idxmacchina = @p0", macc);
            Assert.Contains("Richiesta inserita con il numero " + num, s.Html);
            // State 1 is set by the server. richiedente is the user name without its domain.
            Assert.Equal($"{macc}|1|2|2|3|{descr}|utente|t|{Oggi:yyyy-MM-dd} 07:30:00",
                Campi(num, "idxmacchina, idxstato, idxpriorita, idxtipo, idxambito, descrizione, richiedente, isfermo, fermadalle"));
            // datarichiesta is set by the server within two minutes of now.
            Assert.Equal("t", Campi(num, "abs(extract(epoch from now() - datarichiesta)) < 120"));

            s.Get("elencoRichieste.aspx");
            Assert.Equal(num, Numeri(s).First());
        }

        [Fact]
        public void Elenco_RichiesteDelPeriodo_ConStiliFermoTestoETicket()
        {
            string tok = Unico("Lista");
            // The stop starts at 06:15 today.
            DateTime fermo = Oggi.AddHours(6.25);
            int num = Richiesta(Macchina(Impianto()), tok + " " + new string('x', 80), fermo: fermo);
            var s = new Site(Admin);
            s.Get("");
            s.Get("elencoRichieste.aspx");
            // the period starts on the last month
            Assert.Contains("value=\"" + Oggi.AddDays(1).AddMonths(-1).ToString("dd/MM/yyyy") + "\"", s.Html);
            s.Post("ctl00$Mod_ricercaGenerica1$txtCerca=" + tok, "ctl00$Mod_ricercaGenerica1$btnCerca=x");

            Assert.Equal(new[] { num }, Numeri(s));
            Assert.Contains("1 records of ~ 1", s.Html);
            string riga = Riga(s, num);
            Assert.Contains("class=\"semaforoRosso\">Aperta<", riga);
            // The priority 1 row takes its CSS class from anagpriorita.
            Assert.Contains("class=\"" + Db.Scalar("select stile from anagpriorita where idxpriorita = 1") + "\">", riga);
            Assert.Contains("Ferma dal: " + fermo.ToString("dd/MM/yy HH:mm"), riga);
            // The 80 x's alone exceed 60 characters, so the list shows the first 60 characters
            // followed by "...".
            Assert.Contains(">" + (tok + " " + new string('x', 80)).Substring(0, 60) + "...<", riga);
            // The href is HTML-encoded in the page, hence &amp; between the query parameters.
            Assert.Contains("href=\"ExportPdf.aspx?tipo=3&amp;idx=" + num + "\"", riga);

            // Last year's period excludes a request made today.
            s.PostBack(E + "mod_periodoAnalisi1$DropDownList1", "", E + "mod_periodoAnalisi1$DropDownList1=9_last_year");
            Assert.Empty(Numeri(s));

            // after an emptied search the next change lists without the old word
            int altra = Richiesta(Macchina(Impianto()), Unico("Altra"));
            s.Post("ctl00$Mod_ricercaGenerica1$txtCerca=", "ctl00$Mod_ricercaGenerica1$btnCerca=x");
            s.PostBack(E + "mod_periodoAnalisi1$DropDownList1", "", E + "mod_periodoAnalisi1$DropDownList1=6_this_month");
            // Other tests' requests from this month follow, so only the two newest are compared,
            // the later insert first.
            Assert.Equal(new[] { altra, num }, Numeri(s).Take(2));
        }

        [Fact]
        public void PresaInCarico_RichiestaInStato2()
        {
            string tok = Unico("Carico");
            int num = Richiesta(Macchina(Impianto()), tok);
            var s = Elenco(Admin, tok);
            PrendeInCarico(s, num);

            // Taking the request in charge sets state 2 and stamps datapresaincarico.
            Assert.Equal("2|t", Campi(num, "idxstato, datapresaincarico is not null"));
            Assert.Contains(">Presa in carico<", Riga(s, num));
            // Once taken, the request's button renders disabled.
            Assert.Contains("aspNetDisabled", Bottone(s, num));
        }

        [Fact]
        public void PresaInCarico_AbilitataSoloAlSuperutenteSulleAperte()
        {
            string tok = Unico("Abilita");
            int macc = Macchina(Impianto()), aperta = Richiesta(macc, tok), presa = Richiesta(macc, tok, stato: 2);
            var su = Elenco(Admin, tok);
            Assert.DoesNotContain("aspNetDisabled", Bottone(su, aperta));
            Assert.Contains("aspNetDisabled", Bottone(su, presa));

            var u = Elenco(Utente, tok);
            Assert.Contains("aspNetDisabled", Bottone(u, aperta));
            // Posting the disabled button anyway leaves the request in state 1.
            PrendeInCarico(u, aperta);
            Assert.Equal(1, Num("select idxstato from interventimtz where numintmtz = @p0", aperta));
        }

        [Fact]
        public void Dettaglio_SolaLetturaCompilazioneModificaCompletaAnnullaElenco()
        {
            string tok = Unico("Dettaglio"), giorno = Oggi.ToString("dd/MM/yyyy");
            int num = Richiesta(Macchina(Impianto()), tok);

            var u = Elenco(Utente, tok);
            // Select$0 picks the first row, the only one the token leaves.
            u.PostBack(E + "grView", "Select$0");
            Assert.Contains(tok, u.Html);
            Assert.Matches("btnCompilaMtz\" value=\"[^\"]*\" disabled", u.Html);
            Assert.Matches("btnEditFull\" value=\"[^\"]*\" disabled", u.Html);

            var s = Elenco(Admin, tok);
            s.PostBack(E + "grView", "Select$0");
            // Url is the address after Site followed the redirects.
            Assert.EndsWith("dettaglioIntervento.aspx", s.Url.AbsolutePath);
            Assert.Contains(tok, s.Html);
            Assert.Contains("href=\"GIM_site/ConsumoRic.aspx\"", s.Html);

            s.Post(M + "btnCompilaMtz=x");
            s.Post(V + "ddlStato=3", V + "ddlOperatore=0000", V + "txtLavoroEseguito=Sostituito cuscinetto",
                V + "txtInizioLavori=" + giorno + " 08:00", V + "txtFineLavori=" + giorno + " 09:30", V + "btnUpdate=x");
            // The times typed as dd/MM/yyyy HH:mm are stored as full timestamps for today.
            Assert.Equal($"3|0000|Sostituito cuscinetto|{Oggi:yyyy-MM-dd} 08:00:00|{Oggi:yyyy-MM-dd} 09:30:00",
                Campi(num, "idxstato, matroperatore, lavoroeseguito, iniziolavori, finelavori"));
            Assert.Contains("<td>Sostituito cuscinetto</td>", s.Html);
            // After the update the form is back in read-only mode, so no update button is
            // rendered.
            Assert.DoesNotContain(V + "btnUpdate", s.Html);

            s.Post(M + "btnEditFull=x");
            s.Post(W + "ddlPriorita=3", W + "txtDescrizione=" + tok + " rivista", W + "btnUpdate=x");
            // The full form changes priority and description but keeps the state and operator set
            // before.
            Assert.Equal($"3|{tok} rivista|3|0000", Campi(num, "idxpriorita, descrizione, idxstato, matroperatore"));
            Assert.Contains("<td>" + tok + " rivista</td>", s.Html);
            Assert.DoesNotContain(W + "btnUpdate", s.Html);
            // the full form's own cancel shows the request read-only; a wrong date keeps the form in edit
            s.Post(M + "btnEditFull=x");
            s.Post(W + "btnAnnulla=x");
            Assert.Contains("<td>" + tok + " rivista</td>", s.Html);
            s.Post(M + "btnEditFull=x");
            // 31 February is not a date: the form stays in edit with the typed description, and
            // the row keeps the previous one.
            s.Post(W + "txtDataRichiesta=31/02/2026 10:00:00", W + "txtDescrizione=" + tok + " errata", W + "btnUpdate=x");
            Assert.Contains("value=\"" + tok + " errata\"", s.Html);
            Assert.Equal(tok + " rivista", Campi(num, "descrizione"));

            s.Post(M + "btnCompilaMtz=x");
            // The page carries a client-side confirm; posting btnCancel directly does not go
            // through it.
            Assert.Contains("confirm(", s.Html);
            s.Post(V + "txtLavoroEseguito=scartato", M + "btnCancel=x");
            Assert.Equal("Sostituito cuscinetto", Campi(num, "lavoroeseguito"));
            Assert.DoesNotContain(V + "btnUpdate", s.Html);

            s.PostBack(M + "btnElenco");
            Assert.EndsWith("elencoRichieste.aspx", s.Url.AbsolutePath);
        }

        [Fact]
        public void FiltriElenco_AmbitoChiuseTipoImpiantoMacchina_SiCompongono()
        {
            string tok = Unico("Filtri");
            int imp = Impianto(), m1 = Macchina(imp), m2 = Macchina(imp);
            // Against r1 (open, scope 1, type 1, machine m1), r2 differs by scope, r3 by machine,
            // r4 by being closed and r5 by type.
            int r1 = Richiesta(m1, tok), r2 = Richiesta(m1, tok, ambito: 7), r3 = Richiesta(m2, tok), r4 = Richiesta(m1, tok, stato: 3), r5 = Richiesta(m1, tok, tipo: 2);
            var s = Elenco(Admin, tok);
            // Closed r4 is hidden by default; the rest come newest first.
            Assert.Equal(new[] { r5, r3, r2, r1 }, Numeri(s));

            Filtro(s, F + "mod_filtroImpianto$", imp);
            // The machine filter is rendered only once a plant is filtered.
            Assert.Contains(F + "mod_filtroMacchina$chkFilt", s.Html);
            Filtro(s, F + "mod_filtroMacchina$", m1);
            Assert.Equal(new[] { r5, r2, r1 }, Numeri(s));
            Filtro(s, F + "mod_filtroTipo$", 1);
            Assert.Equal(new[] { r2, r1 }, Numeri(s));
            s.PostBack(E + "ddlFiltAmbito", "", E + "ddlFiltAmbito=NoMtzPre");
            // NoMtzPre drops r2, the scope 7 request.
            Assert.Equal(new[] { r1 }, Numeri(s));
            s.PostBack(E + "chkMostraIntChiusi", "", E + "chkMostraIntChiusi=on");
            // Showing closed requests brings r4 back in.
            Assert.Equal(new[] { r4, r1 }, Numeri(s));
            s.PostBack(E + "ddlFiltAmbito", "", E + "ddlFiltAmbito=MtzPre");
            // Only r2, the scope 7 request, passes MtzPre.
            Assert.Equal(new[] { r2 }, Numeri(s));

            // clearing the plant hides and clears the machine filter
            s.PostBack(F + "mod_filtroImpianto$chkFilt", "", F + "mod_filtroImpianto$chkFilt=");
            Assert.DoesNotContain(F + "mod_filtroMacchina$chkFilt", s.Html);
            s.PostBack(E + "ddlFiltAmbito", "", E + "ddlFiltAmbito=All");
            // The type filter is still set to 1, so r5 stays out while r3 on the other machine
            // returns.
            Assert.Equal(new[] { r4, r3, r2, r1 }, Numeri(s));
        }
    }
}
