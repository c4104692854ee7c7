/*
 * Drives the lookup-table pages through a Site client and checks what each action stored, using
 * direct Db queries. Each test opens a page and creates a default row with the new-from-empty
 * button. It then finds that row's grid row in the returned HTML, clicks its Edit link and then
 * Update with typed values, and compares the stored columns. Rows are told apart by keys read
 * around the creation or by GUID-based text from Unico, and each finally block deletes what the
 * test created. The causes tests first narrow the page to one machine family through a checkbox
 * postback and then a dropdown postback.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace GIM.Tests
{
    /// <summary>Lookup tables: priorities, failure types and scopes, maintenance operators, failure causes.</summary>
    public class LookupTablesTests
    {
        /// <summary>
        /// Configured texts that the pages put into new rows, such as the default description of a
        /// priority or a cause, read here as the expected values.
        /// </summary>
        static System.Collections.Specialized.NameValueCollection Conf => ConfigurationManager.AppSettings;
        /// <summary>
        /// Appends the first 8 hex digits of a new GUID without dashes, e.g. "prio " plus 8 digits,
        /// so rows from repeated or overlapping runs do not share a description.
        /// </summary>
        static string Unico(string prefisso) => prefisso + Guid.NewGuid().ToString("N").Substring(0, 8);

        static string Riga(Site s, string testo)
        {
            // Splitting on "<tr" leaves one chunk per table row, plus the text before the first
            // row; the first chunk that contains testo wins, so testo must not also appear in an
            // earlier row, and the assert stops the test when no row holds it.
            string riga = s.Html.Split(new[] { "<tr" }, StringSplitOptions.None).FirstOrDefault(r => r.Contains(testo));
            Assert.NotNull(riga);
            return riga;
        }

        // clicks a link of html, posting the fields with it
        static void Clicca(Site s, string html, string link, params string[] campi)
        {
            // Finds an anchor whose href is __doPostBack('target','argument') with the quotes
            // HTML-encoded as &#39;, and whose text is exactly link because of the closing "<".
            // The two groups become the event target and argument of the postback, sent with the
            // extra name=value fields; a null html matches nothing instead of throwing, so the
            // assert reports the link name.
            var m = Regex.Match(html ?? "", "__doPostBack\\(&#39;([^&]*)&#39;,&#39;([^&]*)&#39;\\)\">" + link + "<");
            Assert.True(m.Success, link);
            s.PostBack(m.Groups[1].Value, m.Groups[2].Value, campi);
        }

        /// <summary>
        /// After an Edit click these are the row's edit boxes in page order; the tests rely on
        /// index 0 being the description and, in the priority grid, index 1 being the style.
        /// </summary>
        static string[] Caselle(Site s) =>
            Regex.Matches(s.Html, "<input type=\"text\"[^>]*name=\"([^\"]*grView[^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();

        /// <summary>
        /// Presses the new-from-empty button, whose full control name NameOf resolves from the
        /// page.
        /// </summary>
        static void Nuovo(Site s) => s.Post(s.NameOf("btnNewFromEmpty") + "=Nuovo");

        [Fact]
        public void Priorita_NuovaModificataEReset()
        {
            var s = new Site();
            s.Get("priorita.aspx");
            Assert.Contains(">Priorità</a></th>", s.Html);
            Assert.Matches("lblNumRec\">\\d+ records of ~ \\d+<", s.Html);
            // The key the new row is expected to take is computed before it exists: the current
            // maximum plus one, or 1 on an empty table through coalesce, so a table that does not
            // number rows this way fails the next check.
            int idx = Convert.ToInt32(Db.Scalar("select coalesce(max(idxpriorita), 0) + 1 from anagpriorita"));
            Nuovo(s);
            // The new row must carry the configured description and the style semaforoVerde,
            // joined with | by the SQL concatenation so one comparison covers both.
            Assert.Equal(Conf["newPriorita"] + "|semaforoVerde", Db.Scalar("select descrizione || '|' || stile from anagpriorita where idxpriorita = @p0", idx));
            try
            {
                string descr = Unico("prio ");
                // The row is located by a cell holding exactly the new key, which keeps other rows
                // whose text contains the same digits from matching.
                Clicca(s, Riga(s, "<td>" + idx + "</td>"), "Edit");
                var c = Caselle(s);
                // Update posts the first two edit boxes, the description and the style, with the
                // link's own postback.
                Clicca(s, s.Html, "Update", c[0] + "=" + descr, c[1] + "=semaforoRosso");
                Assert.Equal(descr + "|semaforoRosso", Db.Scalar("select descrizione || '|' || stile from anagpriorita where idxpriorita = @p0", idx));
                // After the update the edited row carries the tab_attiva class; Reset must remove
                // it while leaving the row listed.
                Assert.Contains("tab_attiva", Riga(s, descr));
                s.Post(s.NameOf("btnReset") + "=Reset");
                Assert.DoesNotContain("tab_attiva", Riga(s, descr));
            }
            finally { Db.Exec("delete from anagpriorita where idxpriorita = @p0", idx); }
        }

        /// <summary>
        /// Runs once for each page, with its table, key column and configured default description;
        /// table and column names go into the SQL by interpolation because they cannot be passed as
        /// parameters.
        /// </summary>
        [Theory]
        [InlineData("tipoGuasto.aspx", "anagtipoguasto", "idxtipo", "newTipoGuasto")]
        [InlineData("anagAmbitiGuasto.aspx", "anagambitoguasto", "idxambito", "newAmbitoGuasto")]
        public void TipoEAmbito_NuovoEModificato(string pagina, string tabella, string chiave, string chiaveConf)
        {
            var s = new Site();
            s.Get(pagina);
            // The key maximum taken before and after Nuovo must differ, which shows that the page
            // inserted a row; idx is then taken to be that row.
            object prima = Db.Scalar($"select max({chiave}) from {tabella}");
            Nuovo(s);
            int idx = Convert.ToInt32(Db.Scalar($"select max({chiave}) from {tabella}"));
            Assert.NotEqual(prima, idx);
            try
            {
                Assert.Equal(Conf[chiaveConf], Db.Scalar($"select descrizione from {tabella} where {chiave} = @p0", idx));
                string descr = Unico("guasto ");
                Clicca(s, Riga(s, "<td>" + idx + "</td>"), "Edit");
                // These grids have a single edit box, the description.
                Clicca(s, s.Html, "Update", Caselle(s)[0] + "=" + descr);
                Assert.Equal(descr, Db.Scalar($"select descrizione from {tabella} where {chiave} = @p0", idx));
            }
            finally { Db.Exec($"delete from {tabella} where {chiave} = @p0", idx); }
        }

        [Fact]
        public void Operatori_NuovoModificabileQuelloDiDefaultNo()
        {
            var s = new Site();
            s.Get("anagOperatoriMtz.aspx");
            // No operator numbered 9999 may exist beforehand, because the new operator is expected
            // to take that number and the scalar below reads it by that value alone.
            Assert.Equal(0L, Db.Scalar("select count(*) from anagropermtz where matricola = '9999'"));
            Nuovo(s);
            string matr = Unico("M");
            try
            {
                Assert.Equal(Conf["newCognome"] + " " + Conf["newNome"], Db.Scalar("select cognome || ' ' || nome from anagropermtz where matricola = '9999'"));
                // The configured default operator is listed without an Edit link, so it cannot be
                // changed from the page.
                Assert.DoesNotContain(">Edit<", Riga(s, "<td>" + Conf["defaultMatr"] + "</td>"));
                Clicca(s, Riga(s, "<td>9999</td>"), "Edit");
                // The new operator's number is changed to a unique value; the finally block
                // deletes both 9999 and that value, so cleanup works whether the update ran or
                // not.
                Clicca(s, s.Html, "Update", Caselle(s)[0] + "=" + matr);
                Assert.Equal(1L, Db.Scalar("select count(*) from anagropermtz where matricola = @p0", matr));
            }
            finally { Db.Exec("delete from anagropermtz where matricola in ('9999', @p0)", matr); }
        }

        /// <summary>
        /// Inserts a machine family with a unique description and returns its generated key through
        /// returning.
        /// </summary>
        static int NuovaFamiglia() => Convert.ToInt32(Db.Scalar("insert into anagfammacchine (descrizione) values (@p0) returning idxfammacc", Unico("fam ")));

        /// <summary>
        /// Reopens the causes page and ticks the family filter in a postback of its own, then
        /// selects fam in the dropdown's postback; the page the caller sees afterwards is the
        /// filtered list.
        /// </summary>
        static void Filtra(Site s, int fam)
        {
            s.Get("gestioneCausali.aspx");
            string chk = s.NameOf("mod_filtroFam_chkFilt");
            s.PostBack(chk, "", chk + "=on");
            string dl = s.NameOf("mod_filtroFam_dlFilt");
            s.PostBack(dl, "", dl + "=" + fam);
        }

        [Fact]
        public void Causali_NuovaNellaFamigliaFiltrata()
        {
            var s = new Site();
            string altra = Unico("generica ");
            // A cause in family 0 serves as a control row: it must not be shown once the page is
            // filtered to the new family.
            Db.Exec("insert into anagcausali (idxfammacc, descrizione) values (0, @p0)", altra);
            int fam = NuovaFamiglia();
            try
            {
                Filtra(s, fam);
                Nuovo(s);
                // The new cause must go into the family chosen in the filter; the scalar assumes
                // it is the only cause in that new family.
                Assert.Equal(Conf["newCausale"], Db.Scalar("select descrizione from anagcausali where idxfammacc = @p0", fam));
                Assert.Contains(Conf["newCausale"], s.Html);
                Assert.DoesNotContain(altra, s.Html);
            }
            finally
            {
                // Removes causes by family or by description, which covers both the page's new
                // cause and the family-0 control row.
                Db.Exec("delete from anagcausali where idxfammacc = @p0 or descrizione = @p1", fam, altra);
                Db.Exec("delete from anagfammacchine where idxfammacc = @p0", fam);
            }
        }

        [Fact]
        public void Causali_UsataNonCancellabileLibera_si()
        {
            var s = new Site();
            string usata = Unico("usata "), libera = Unico("libera ");
            int fam = NuovaFamiglia();
            // A machine on plant 0 with a unique code, needed only so that an intervention can
            // reference a cause.
            int macc = Convert.ToInt32(Db.Scalar("insert into macchine (idximpianto, codmacchina, nomemacchina) values (0, @p0, 'causali') returning idxmacchina", Unico("C")));
            try
            {
                Db.Exec("insert into anagcausali (idxfammacc, descrizione) values (@p0, @p1), (@p0, @p2)", fam, usata, libera);
                // The insert-select links one intervention to the used cause, found by its unique
                // description; priority, type and scope 1 must already exist.
                Db.Exec("insert into interventimtz (idxmacchina, idxpriorita, idxtipo, idxambito, idxcausale, descrizione) " +
                    "select @p0, 1, 1, 1, idxcausale, 'causale usata' from anagcausali where descrizione = @p1", macc, usata);
                Filtra(s, fam);
                // A cause referenced by an intervention is listed without a Delete link, while the
                // free one has one; deleting it removes its row and keeps the used cause on the
                // page.
                Assert.DoesNotContain(">Delete<", Riga(s, usata));
                Clicca(s, Riga(s, libera), "Delete");
                Assert.Equal(0L, Db.Scalar("select count(*) from anagcausali where descrizione = @p0", libera));
                Assert.Contains(usata, s.Html);
            }
            finally
            {
                // Rows are deleted children first: interventions, then the machine, then the
                // causes and finally the family they point to.
                Db.Exec("delete from interventimtz where idxmacchina = @p0", macc);
                Db.Exec("delete from macchine where idxmacchina = @p0", macc);
                Db.Exec("delete from anagcausali where idxfammacc = @p0", fam);
                Db.Exec("delete from anagfammacchine where idxfammacc = @p0", fam);
            }
        }
    }
}
