/*
 * xUnit tests for the pages of plants, machines, machine moves, machine families, plant openings
 * and the closure calendar, signed in as admin unless a test names another user. Rows are inserted
 * straight into the database with a random prefix from Unico. Con runs each test body and then
 * deletes the requests, machines and plants made under that prefix. Page actions are replayed by
 * finding __doPostBack links or input names in the HTML, often only inside the table row holding a
 * given text. Results are checked both in the markup and with counts in the database.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace GIM.Tests
{
    /// <summary>Plants and machines: plants, machines, moves, machine families, plant openings, closure calendar.</summary>
    public class ImpiantiMacchineTests
    {
        static string Unico(string p) => p + Guid.NewGuid().ToString("N").Substring(0, 8);
        /// <summary>
        /// Convert.ToInt64 accepts whichever numeric type the count comes back as.
        /// </summary>
        static long Conta(string sql, params object[] a) => Convert.ToInt64(Db.Scalar("select count(*) from " + sql, a));
        /// <summary>
        /// Code and description are both cod; returning hands back the generated id, cast to int.
        /// </summary>
        static int Impianto(string cod) => (int)Db.Scalar("insert into anagimpianti (codimpianto, descrizione) values (@p0, @p0) returning idximpianto", cod);
        static int Macchina(int imp, string cod) =>
            (int)Db.Scalar("insert into macchine (idximpianto, codmacchina, nomemacchina) values (@p0, @p1, @p1) returning idxmacchina", imp, cod);
        /// <summary>
        /// Adds one request on machine m using the lowest priority, type and scope ids, so each of
        /// those tables needs at least one row; such a request is what makes the plant and machine
        /// deletes refuse.
        /// </summary>
        static void Richiesta(int m) => Db.Exec("insert into interventimtz (idxmacchina, idxpriorita, idxtipo, idxambito, descrizione) select @p0, " +
            "min(p.idxpriorita), min(t.idxtipo), min(a.idxambito), 'prova' from anagpriorita p, anagtipoguasto t, anagambitoguasto a", m);

        // what was made under the prefix (plants, their machines and clones, requests) and the plants altri
        static void Pulisci(string pre, params int[] altri)
        {
            // imp takes plants by code prefix (pre plus %) or by the ids in altri, bound as an
            // array for = any; mac adds every machine of those plants, so clones or default
            // machines with other codes are caught too.
            string imp = "(select idximpianto from anagimpianti where codimpianto like @p0 or idximpianto = any(@p1))",
                mac = "(select idxmacchina from macchine where codmacchina like @p0 or idximpianto in " + imp + ")";
            // Requests are deleted first, then machines, then plants, so rows pointing at others
            // go before what they point to.
            Db.Exec($"delete from interventimtz where idxmacchina in {mac}; delete from macchine where idxmacchina in {mac}; delete from anagimpianti where idximpianto in {imp}",
                pre + "%", altri);
        }

        // runs prova on the prefix, then removes what was made under it
        static void Con(string pre, Action prova)
        {
            try { prova(); }
            finally { Pulisci(pre); }
        }

        /// <summary>
        /// Returns "" instead of null when no row holds testo, so assertions on the row simply find
        /// nothing.
        /// </summary>
        static string Riga(Site s, string testo) => s.Html.Split(new[] { "<tr" }, StringSplitOptions.None).FirstOrDefault(r => r.Contains(testo)) ?? "";

        // clicks the link testo (in the grid row holding riga, if given), posting the fields with it
        static void Clic(Site s, string testo, string riga = null, params string[] campi)
        {
            // No target name is required here: the first link in the row, or on the page, whose
            // text is exactly testo is used.
            var m = Regex.Match(riga == null ? s.Html : Riga(s, riga), "__doPostBack\\(&#39;([^&]*)&#39;,&#39;([^&]*)&#39;\\)\"[^>]*>" + testo + "<");
            Assert.True(m.Success, testo + " " + riga);
            s.PostBack(m.Groups[1].Value, m.Groups[2].Value, campi);
        }

        // name of the input ending with id in the row holding riga
        static string Campo(Site s, string riga, string id) => Regex.Match(Riga(s, riga), "name=\"([^\"]*\\$" + id + ")\"").Groups[1].Value;
        static string Testo(Site s, string id) => Regex.Match(s.Html, "id=\"[^\"]*" + id + "\"[^>]*>([^<]*)<").Groups[1].Value;
        /// <summary>
        /// Posts the control's own name as target, with an empty argument, together with its new
        /// value, as a change of that control would.
        /// </summary>
        static void Scegli(Site s, string id, object v) => s.PostBack(s.NameOf(id), "", s.NameOf(id) + "=" + v);

        // presses a button or a link button
        static void Premi(Site s, string id)
        {
            // Looks for an anchor with that id and takes its postback target; a plain button has
            // none, so t is "" and the button is posted as a named field instead.
            string t = Regex.Match(Regex.Match(s.Html, "<a [^>]*id=\"[^\"]*" + id + "\"[^>]*>").Value, "__doPostBack\\(&#39;([^&]*)&#39;").Groups[1].Value;
            if (t == "") s.Post(s.NameOf(id) + "=x"); else s.PostBack(t);
        }

        static Site Apri(string pagina, string utente = "GIM\\admin")
        {
            var s = new Site(utente);
            s.Get(pagina);
            return s;
        }

        // plants, newest first
        static Site Impianti()
        {
            var s = Apri("impianti.aspx");
            // Two clicks on the id header sort descending, so plants the test just made are on the
            // first grid page.
            Clic(s, "Id impianto");
            Clic(s, "Id impianto");
            return s;
        }

        // machines of one plant
        static Site Macchine(int imp)
        {
            var s = Apri("macchine.aspx");
            // The filter box is set before the plant is chosen, and together they limit the list
            // to that plant's machines.
            Scegli(s, "chkFilt", "on");
            Scegli(s, "dlFilt", imp);
            return s;
        }

        [Fact]
        public void Impianti_ModificaSelezioneEReset()
        {
            string pre = Unico("I5"), descr = Unico("d ");
            Con(pre, () =>
            {
                int b = Impianto(pre + "b");
                Macchina(Impianto(pre + "a"), pre + "MA");
                var s = Apri("impianti.aspx");
                // The first, unsorted view checks the counter format, and that the rows ND and
                // STAB have no edit or delete link.
                Assert.Matches("lblNumRec\">\\d+ records of ~ \\d+<", s.Html);
                Assert.DoesNotMatch("Modifica|Elimina", Riga(s, "<td>ND</td>") + Riga(s, "<td>STAB</td>"));
                s = Impianti();
                Clic(s, "Modifica", pre + "b");
                // The description box's name is read while the row is in edit mode, and Salva
                // posts it with the new text.
                Clic(s, "Salva", pre + "b", Campo(s, pre + "b", "txtdescrizione") + "=" + descr);
                Assert.Equal(descr, Db.Scalar("select descrizione from anagimpianti where idximpianto = @p0", b));
                // The trailing "<" matches only where the code ends at a tag, so the row of a
                // longer code starting with pre+"a" is not taken.
                Clic(s, "Seleziona", pre + "a<");
                Assert.Contains(pre + "MA", s.Html);
                Assert.DoesNotContain("M001", s.Html);
                // Reset drops the plant selection, so its machine no longer shows.
                Premi(s, "mod_impianti1_btnReset");
                Assert.DoesNotContain(pre + "MA", s.Html);
            });
        }

        [Fact]
        public void UtenteSemplice_SenzaInserimento()
        {
            foreach (string pagina in new[] { "impianti.aspx", "macchine.aspx" })
            {
                var s = Apri(pagina, "GIM\\utente");
                Assert.Contains("btnReset", s.Html);
                Assert.DoesNotContain("btnNew", s.Html);
                Assert.DoesNotContain("lblIns", s.Html);
            }
        }

        [Fact]
        public void Impianti_ClonaAnnullaLaModifica_NuovoVuoto()
        {
            string pre = Unico("I5");
            // The highest id before the test lets the new empty plant be found as the newest id
            // above it.
            int max = (int)Db.Scalar("select max(idximpianto) from anagimpianti");
            Con(pre, () =>
            {
                int a = Impianto(pre);
                var s = Impianti();
                Clic(s, "Modifica", pre);
                string img = Campo(s, pre, "imgClona");
                // The clone image is posted as an image button (.x and .y) along with an edited
                // description; two rows keeping the original description show the clone copies the
                // stored row and the unsaved edit is dropped.
                s.Post(img + ".x=1", img + ".y=1", Campo(s, pre, "txtdescrizione") + "=non salvata");
                Assert.Equal(2L, Conta("anagimpianti where codimpianto like @p0 and descrizione = @p1", pre + "%", pre));
                Premi(s, "btnNewFromEmpty");
                int nuovo = (int)Db.Scalar("select max(idximpianto) from anagimpianti where idximpianto > @p0 and codimpianto = 'NEW' and descrizione = 'Nuovo impianto'", max);
                Assert.Contains("<td>" + nuovo + "</td>", s.Html);
                // The empty plant has code NEW, which the prefix cleanup cannot find, so it is
                // passed by id.
                Pulisci(pre, nuovo);
            });
        }

        [Fact]
        public void Impianti_Delete_RifiutatoConRichiesteFattoSenza()
        {
            string pre = Unico("I5");
            Con(pre, () =>
            {
                int a = Impianto(pre + "a"), b = Impianto(pre + "b");
                var s = Impianti();
                // The request is added after the grid is loaded, so Elimina is still offered and
                // the refusal comes from the delete itself.
                Richiesta(Macchina(a, pre + "MA"));
                Clic(s, "Elimina", pre + "a<");
                Assert.Equal("Impossibile eliminare: ci sono elementi collegati.", Testo(s, "mod_impianti1_lblWarning"));
                Assert.Equal(1L, Conta("anagimpianti where idximpianto = @p0", a));
                Assert.DoesNotContain("Elimina", Riga(s, pre + "a<"));
                // after Reset the refused plant stays unselected, its machines hidden, also when the grid is sorted again
                Assert.Contains(pre + "MA", s.Html);
                Premi(s, "mod_impianti1_btnReset");
                Clic(s, "Id impianto");
                Clic(s, "Id impianto");
                Assert.DoesNotContain(pre + "MA", s.Html);
                Clic(s, "Elimina", pre + "b<");
                Assert.Equal(0L, Conta("anagimpianti where idximpianto = @p0", b));
            });
        }

        [Fact]
        public void Macchine_FiltroEVuoto()
        {
            string pre = Unico("M5");
            Con(pre, () =>
            {
                int p = Impianto(pre);
                Macchina(p, pre + "A");
                var s = Macchine(p);
                Assert.Contains(pre + "A", s.Html);
                Assert.DoesNotContain("M001", s.Html);
                Premi(s, "btnNewFromEmpty");
                Assert.Equal(1L, Conta("macchine where idximpianto = @p0 and codmacchina = 'NEW' and nomemacchina = 'Nuova macchina'", p));
                // The counter shows the prefix machine plus the default one just added: 2 of 2.
                Assert.Equal("2 records of ~ 2", Testo(s, "lblNumRec"));
                Scegli(s, "chkFilt", "");
                // Clearing the filter posts an empty value; the total after ~ then exceeds 2, as
                // the machines of other plants return.
                Assert.True(int.Parse(Testo(s, "lblNumRec").Split('~')[1]) > 2);
            });
        }

        [Fact]
        public void Macchine_InsertDaFooter_LeggeICampi()
        {
            string pre = Unico("M5");
            Con(pre, () =>
            {
                int p = Impianto(pre);
                Macchina(p, pre + "A");
                var s = Macchine(p);
                // f is the name prefix of the footer inputs, up to and including the last $ before
                // txtcodMacchina; each field is posted under it with lblIns as target.
                string f = Regex.Match(s.Html, "name=\"([^\"]*\\$)txtcodMacchina\"").Groups[1].Value;
                s.PostBack(f + "lblIns", "", f + "dlidxImpianto=" + p, f + "txtcodMacchina=" + pre + "F", f + "txtnomeMacchina=nome", f + "txtmodello=mod",
                    f + "txtmatricola=mat", f + "txtanno=2020", f + "dlidxLocazione=0", f + "txtcriticita=2", f + "cal_dataInizio=13/05/2024", f + "cal_dataFine=31/12/2030");
                // Dates posted as dd/MM/yyyy come back in ISO form, e.g. 13/05/2024 as 2024-05-13,
                // so the insert reads day first; concat_ws lets one value check every column.
                Assert.Equal("nome|mod|mat|2020|2|2024-05-13|2030-12-31", Db.Scalar("select concat_ws('|', nomemacchina, modello, matricola, anno, criticita, " +
                    "datainizio, datafine) from macchine where idximpianto = @p0 and codmacchina = @p1", p, pre + "F"));
            });
        }

        [Fact]
        public void Macchine_Delete_RifiutataConRichiesteFattaSenza()
        {
            string pre = Unico("M5");
            Con(pre, () =>
            {
                int p = Impianto(pre), a = Macchina(p, pre + "A"), b = Macchina(p, pre + "B");
                var s = Macchine(p);
                // As with plants, the request comes after the grid is loaded, so the delete link
                // is still there to press.
                Richiesta(a);
                Clic(s, "Elimina", pre + "A");
                Assert.Equal("Impossibile eliminare: ci sono elementi collegati.", Testo(s, "mod_macchine1_lblWarning"));
                Assert.Equal(1L, Conta("macchine where idxmacchina = @p0", a));
                Assert.DoesNotContain("Elimina", Riga(s, pre + "A"));
                // the refused machine is the selected row (shown from the next postback on), until Reset
                Clic(s, "Annulla");
                Assert.Contains("class=\"selected\"", Riga(s, pre + "A"));
                Premi(s, "mod_macchine1_btnReset");
                // After Reset a further postback must show no row selected.
                Clic(s, "Annulla");
                Assert.DoesNotContain("class=\"selected\"", s.Html);
                Clic(s, "Elimina", pre + "B");
                Assert.Equal(0L, Conta("macchine where idxmacchina = @p0", b));
            });
        }

        [Fact]
        public void Spostamenti_AversoBEIndietro()
        {
            string pre = Unico("S5"), dove = "select idximpianto from macchine where idxmacchina = @p0";
            Con(pre, () =>
            {
                int a = Impianto(pre + "a"), b = Impianto(pre + "b"), m = Macchina(a, pre + "M");
                var s = Apri("assegnazioniMacchineImpianti.aspx");
                Scegli(s, "ddlImpianto_A", a);
                Scegli(s, "ddlImpianto_B", b);
                Premi(s, "btnA2B");
                // Moving with no machine selected gives a warning, and the machine stays on plant
                // a.
                Assert.Equal("Seleziona prima una macchina.", Testo(s, "lblWarning"));
                Assert.Equal(a, Db.Scalar(dove, m));
                Clic(s, "Seleziona", pre + "M");
                Premi(s, "btnA2B");
                Assert.Equal(b, Db.Scalar(dove, m));
                // After the move the machine's row is in the second grid, mod_macchine2; moving
                // back puts it in mod_macchine1.
                Assert.Contains("mod_macchine2$grViewShort", Riga(s, pre + "M"));
                Clic(s, "Seleziona", pre + "M");
                Premi(s, "btnB2A");
                Assert.Equal(a, Db.Scalar(dove, m));
                Assert.Contains("mod_macchine1$grViewShort", Riga(s, pre + "M"));
            });
        }

        [Fact]
        public void Famiglie_NuovaConMacchineERimossa()
        {
            string pre = Unico("F5"), nome = Unico("fam ");
            // coalesce gives 0 on an empty table, so the new family can be found as any id above
            // it.
            int max = (int)Db.Scalar("select coalesce(max(idxfammacc), 0) from anagfammacchine");
            try
            {
                Con(pre, () =>
                {
                    int m = Macchina(Impianto(pre), pre + "M");
                    var s = Apri("famiglieMacchine.aspx");
                    Premi(s, "btnNewFromEmpty");
                    // The new family is the highest id above max, and its id cell as <td>id</td>
                    // picks out its grid row.
                    string f = "<td>" + Db.Scalar("select max(idxfammacc) from anagfammacchine where idxfammacc > @p0", max) + "</td>";
                    Clic(s, "Modifica", f);
                    // The first name attribute in the row being edited is taken as the description
                    // box.
                    Clic(s, "Salva", null, Regex.Match(Riga(s, f), "name=\"([^\"]*)\"").Groups[1].Value + "=" + nome);
                    Clic(s, "Seleziona", nome);
                    Premi(s, "btnShowAdd");
                    Premi(s, "btnAddMacchine");
                    // Adding with no machine chosen is refused with a warning.
                    Assert.Equal("Seleziona una famiglia e almeno una macchina.", Testo(s, "lblWarning"));
                    Scegli(s, "txtCercaMacchine", pre);
                    // Searching by the prefix must leave exactly one option with a numeric value,
                    // the test's machine.
                    Assert.Single(Regex.Matches(s.Html, "<option value=\"\\d+\">"));
                    s.Post(s.NameOf("listMacchine") + "=" + m, s.NameOf("btnAddMacchine") + "=x");
                    Assert.Equal(1L, Conta("macc2fam f join anagfammacchine a using (idxfammacc) where a.descrizione = @p0 and f.idxmacchina = @p1", nome, m));
                    // A family that holds machines has no delete link; after the machine is
                    // removed, Elimina works.
                    Assert.DoesNotContain("Elimina", Riga(s, nome));
                    Clic(s, "Rimuovi", pre + "M");
                    Assert.Equal(0L, Conta("macc2fam where idxmacchina = @p0", m));
                    Clic(s, "Elimina", nome);
                    Assert.Equal(0L, Conta("anagfammacchine where descrizione = @p0", nome));
                });
            }
            finally { Db.Exec("delete from anagfammacchine where idxfammacc > @p0 and descrizione in ('Nuova famiglia', @p1)", max, nome); }
        }

        [Fact]
        public void AperturaImpianti_IntestazioniTradotte()
        {
            // a language of its own, so its vocabulary is read on this test's first page
            string l = Unico("t").Substring(0, 5), u = Unico("ap"), pre = Unico("0A5");
            try
            {
                Con(pre, () =>
                {
                    // The language's own row for giorno is what the column header must show; the
                    // opening row puts 3, 07:30 and 12:00 on the new plant, and its cells follow
                    // code and description in that order.
                    Db.Exec("insert into lingue values (@p0, 'Prova'); insert into utente (dominio, username, lingua) values ('GIM', @p1, @p0); insert into diritti " +
                        "values (@p1, 'GIM', 'GIM', 'GIM_USER'), (@p1, 'GIM', 'GIM', 'GIM_SU'); insert into vocabolario values ('giorno', @p0, 'Giorno ' || @p0);" +
                        "insert into aperturaimpianti values (@p2, 3, '07:30', '12:00')", l, u, Impianto(pre));
                    var s = Apri("aperturaImpianti.aspx", "GIM\\" + u);
                    Assert.Contains(">Giorno " + l + "</a></th>", s.Html);
                    Assert.Contains("<td>" + pre + "</td><td>" + pre + "</td><td>3</td><td>07:30</td><td>12:00</td>", s.Html);
                });
            }
            finally
            {
                Db.Exec("delete from diritti where username = @p0; delete from utente where username = @p0; delete from vocabolario where lingua = @p1; " +
                    "delete from lingue where cod_lingua = @p1", u, l);
            }
        }

        [Fact]
        public void Calendario_ChiusuraDiOggi()
        {
            // Today must have no closure beforehand, since the new row is found and removed by
            // today's date alone.
            Assert.Equal(0L, Conta("calff where data = current_date"));
            try
            {
                var s = Apri("calendChiusura.aspx");
                Premi(s, "btnNewFromEmpty");
                Assert.Equal("Chiusura", Db.Scalar("select descrizione from calff where data = current_date"));
                // The grid shows dates as dd/MM/yyyy.
                Assert.Contains("<td>" + DateTime.Today.ToString("dd/MM/yyyy") + "</td><td>Chiusura</td>", s.Html);
            }
            finally { Db.Exec("delete from calff where data = current_date"); }
        }

        [Fact]
        public void Calendario_PeriodoUnGiornoPerData_EOrdineErrato()
        {
            // Random.Next(700) gives a year from 2200 to 2899, on 30 December, days unlikely to
            // hold other closures.
            var da = new DateTime(2200 + new Random().Next(700), 12, 30);
            string descr = Unico("ferie ");
            try
            {
                var s = Apri("calendChiusura.aspx");
                foreach (var (i, f) in new[] { (0, 2), (9, 5) })
                {
                    // The period form is opened again before each post.
                    Premi(s, "btnShowInsPeriodo");
                    s.Post(s.NameOf("txtDataFrom") + "=" + da.AddDays(i).ToString("dd/MM/yyyy"), s.NameOf("txtDataTo") + "=" + da.AddDays(f).ToString("dd/MM/yyyy"),
                        s.NameOf("txtDescrizione") + "=" + descr, s.NameOf("btnInsPeriodo") + "=x");
                    // The first round, days 0 to 2, inserts one row each for 30 Dec, 31 Dec and 1
                    // Jan; the second, day 9 to day 5, ends before it starts, adds nothing and
                    // leaves the warning, so the count stays 3.
                    Assert.Equal(3L, Conta("calff where descrizione = @p0 and data between @p1 and @p2", descr, da, da.AddDays(2)));
                }
                Assert.Equal("La data finale è precedente a quella iniziale.", Testo(s, "lblWarning"));
            }
            finally { Db.Exec("delete from calff where descrizione = @p0", descr); }
        }
    }
}
