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
        static long Conta(string sql, params object[] a) => Convert.ToInt64(Db.Scalar("select count(*) from " + sql, a));
        static int Impianto(string cod) => (int)Db.Scalar("insert into anagimpianti (codimpianto, descrizione) values (@p0, @p0) returning idximpianto", cod);
        static int Macchina(int imp, string cod) =>
            (int)Db.Scalar("insert into macchine (idximpianto, codmacchina, nomemacchina) values (@p0, @p1, @p1) returning idxmacchina", imp, cod);
        static void Richiesta(int macc) => Db.Exec("insert into interventimtz (idxmacchina, idxpriorita, idxtipo, idxambito, descrizione) select @p0, " +
            "(select min(idxpriorita) from anagpriorita), (select min(idxtipo) from anagtipoguasto), (select min(idxambito) from anagambitoguasto), 'prova'", macc);

        // everything made under the prefix: requests, machines (clones too), plants
        static void Pulisci(string pre, params int[] altri) => Db.Exec("delete from interventimtz where idxmacchina in (select m.idxmacchina from macchine m " +
            "join anagimpianti i using (idximpianto) where m.codmacchina like @p0 or i.codimpianto like @p0 or i.idximpianto = any(@p1)); " +
            "delete from macchine where codmacchina like @p0 or idximpianto in (select idximpianto from anagimpianti where codimpianto like @p0 or idximpianto = any(@p1)); " +
            "delete from anagimpianti where codimpianto like @p0 or idximpianto = any(@p1)", pre + "%", altri);

        static string Riga(Site s, string testo) => s.Html.Split(new[] { "<tr" }, StringSplitOptions.None).FirstOrDefault(r => r.Contains(testo)) ?? "";

        // clicks the link testo (in the grid row holding riga, if given), posting the fields with it
        static void Clic(Site s, string testo, string riga = null, params string[] campi)
        {
            var m = Regex.Match(riga == null ? s.Html : Riga(s, riga), "__doPostBack\\(&#39;([^&]*)&#39;,&#39;([^&]*)&#39;\\)\"[^>]*>" + testo + "<");
            Assert.True(m.Success, testo + " " + riga);
            s.PostBack(m.Groups[1].Value, m.Groups[2].Value, campi);
        }

        // name of the input ending with id in the row holding riga
        static string Campo(Site s, string riga, string id) => Regex.Match(Riga(s, riga), "name=\"([^\"]*\\$" + id + ")\"").Groups[1].Value;

        static string Testo(Site s, string id) => Regex.Match(s.Html, "id=\"[^\"]*" + id + "\"[^>]*>([^<]*)<").Groups[1].Value;

        // presses a button or a link button
        static void Premi(Site s, string id)
        {
            string t = Regex.Match(Regex.Match(s.Html, "<a [^>]*id=\"[^\"]*" + id + "\"[^>]*>").Value, "__doPostBack\\(&#39;([^&]*)&#39;").Groups[1].Value;
            if (t == "") s.Post(s.NameOf(id) + "=x"); else s.PostBack(t);
        }

        // plants grid, newest first
        static Site Impianti()
        {
            var s = new Site();
            s.Get("impianti.aspx");
            Clic(s, "idxImpianto");
            Clic(s, "idxImpianto");
            return s;
        }

        // machines page filtered on one plant
        static Site Macchine(int imp)
        {
            var s = new Site();
            s.Get("macchine.aspx");
            string chk = s.NameOf("chkFilt");
            s.PostBack(chk, "", chk + "=on");
            s.PostBack(s.NameOf("dlFilt"), "", s.NameOf("dlFilt") + "=" + imp);
            return s;
        }

        [Fact]
        public void Impianti_ModificaSelezioneEReset()
        {
            string pre = Unico("I5"), descr = Unico("descr ");
            int a = Impianto(pre + "a"), b = Impianto(pre + "b");
            Macchina(a, pre + "MA");
            try
            {
                var s = new Site();
                s.Get("impianti.aspx");
                Assert.Matches("lblNumRec\">\\d+ records of ~ \\d+<", s.Html);
                Assert.DoesNotContain("Modifica", Riga(s, "<td>ND</td>"));
                Assert.DoesNotContain("Elimina", Riga(s, "<td>STAB</td>"));
                s = Impianti();
                Clic(s, "Modifica", pre + "b");
                Clic(s, "Salva", pre + "b", Campo(s, pre + "b", "txtdescrizione") + "=" + descr);
                Assert.Equal(descr, Db.Scalar("select descrizione from anagimpianti where idximpianto = @p0", b));
                Clic(s, "Seleziona", pre + "a<");
                Assert.Contains(pre + "MA", s.Html);
                Assert.DoesNotContain("M001", s.Html);
                Premi(s, "mod_impianti1_btnReset");
                Assert.DoesNotContain(pre + "MA", s.Html);
            }
            finally { Pulisci(pre); }
        }

        [Fact]
        public void Impianti_InsertDaFooter_LeggeICampi()
        {
            string pre = Unico("I5");
            try
            {
                var s = new Site();
                s.Get("impianti.aspx");
                string f = Regex.Match(s.Html, "name=\"([^\"]*\\$)txtcodImpianto\"").Groups[1].Value;
                s.PostBack(f + "lblIns", "", f + "txtcodImpianto=" + pre, f + "txtdescrizione=da footer", f + "txttipoImpianto=linea",
                    f + "cal_dataInizio=13/05/2024", f + "cal_dataFine=31/12/2030");
                Assert.Equal("da footer|linea|2024-05-13|2030-12-31", Db.Scalar("select descrizione || '|' || tipoimpianto || '|' || datainizio || '|' || datafine " +
                    "from anagimpianti where codimpianto = @p0", pre));
            }
            finally { Pulisci(pre); }
        }

        [Fact]
        public void Impianti_ClonaDaModificaEVuoto()
        {
            string pre = Unico("I5");
            int a = Impianto(pre), max = (int)Db.Scalar("select max(idximpianto) from anagimpianti");
            try
            {
                var s = Impianti();
                Clic(s, "Modifica", pre);
                string img = Campo(s, pre, "imgClona");
                s.Post(img + ".x=1", img + ".y=1", Campo(s, pre, "txtdescrizione") + "=non salvata");
                Assert.Equal(1L, Conta("anagimpianti where codimpianto like @p0 and descrizione = @p1", pre + "\\_%", pre));
                Assert.Equal(pre, Db.Scalar("select descrizione from anagimpianti where idximpianto = @p0", a));
                Premi(s, "btnNewFromEmpty");
                var nuovo = Db.Scalar("select max(idximpianto) from anagimpianti where idximpianto > @p0 and codimpianto = 'NEW' and descrizione = 'Nuovo impianto'", max);
                Assert.IsType<int>(nuovo);
                Pulisci(pre, (int)nuovo);
            }
            finally { Pulisci(pre); }
        }

        [Fact]
        public void Impianti_Delete_RifiutatoConRichiesteFattoSenza()
        {
            string pre = Unico("I5");
            int a = Impianto(pre + "a"), b = Impianto(pre + "b");
            try
            {
                var s = Impianti();
                Assert.Contains("Elimina", Riga(s, pre + "a"));
                Richiesta(Macchina(a, pre + "MA"));
                Clic(s, "Elimina", pre + "a<");
                Assert.Equal("notDeletable_hasChild", Testo(s, "mod_impianti1_lblWarning"));
                Assert.Equal(1L, Conta("anagimpianti where idximpianto = @p0", a));
                Assert.DoesNotContain("Elimina", Riga(s, pre + "a<"));
                Clic(s, "Elimina", pre + "b<");
                Assert.Equal(0L, Conta("anagimpianti where idximpianto = @p0", b));
                Assert.DoesNotContain("notDeletable_hasChild", s.Html);
            }
            finally { Pulisci(pre); }
        }

        [Fact]
        public void Macchine_FiltroVuotoEClona()
        {
            string pre = Unico("M5");
            int p = Impianto(pre);
            Macchina(p, pre + "A");
            try
            {
                var s = Macchine(p);
                Assert.Contains(pre + "A", s.Html);
                Assert.DoesNotContain("M001", s.Html);
                Premi(s, "btnNewFromEmpty");
                Assert.Equal(1L, Conta("macchine where idximpianto = @p0 and codmacchina = 'NEW' and nomemacchina = 'Nuova macchina'", p));
                Assert.Contains("Nuova macchina", s.Html);
                Clic(s, "Modifica", pre + "A");
                string img = Campo(s, pre + "A", "imgClona");
                s.Post(img + ".x=1", img + ".y=1");
                Assert.Equal(3L, Conta("macchine where idximpianto = @p0", p));
                Assert.Matches(pre + "A_\\d+<", s.Html);
                Assert.Equal("3 records of ~ 3", Testo(s, "lblNumRec"));
                s.PostBack(s.NameOf("chkFilt"), "", s.NameOf("chkFilt") + "=");
                Assert.True(int.Parse(Testo(s, "lblNumRec").Split('~')[1]) > 3);
            }
            finally { Pulisci(pre); }
        }

        [Fact]
        public void Macchine_InsertDaFooter_LeggeICampi()
        {
            string pre = Unico("M5");
            int p = Impianto(pre);
            Macchina(p, pre + "A");
            try
            {
                var s = Macchine(p);
                string f = Regex.Match(s.Html, "name=\"([^\"]*\\$)txtcodMacchina\"").Groups[1].Value;
                s.PostBack(f + "lblIns", "", f + "dlidxImpianto=" + p, f + "txtcodMacchina=" + pre + "F", f + "txtnomeMacchina=da footer", f + "txtmodello=mod",
                    f + "txtmatricola=mat", f + "txtanno=2020", f + "dlidxLocazione=0", f + "txtcriticita=2", f + "cal_dataInizio=13/05/2024", f + "cal_dataFine=31/12/2030");
                Assert.Equal("da footer|mod|mat|2020|2|2024-05-13|2030-12-31", Db.Scalar("select concat_ws('|', nomemacchina, modello, matricola, anno, criticita, " +
                    "datainizio, datafine) from macchine where idximpianto = @p0 and codmacchina = @p1", p, pre + "F"));
                Assert.Contains(pre + "F", s.Html);
            }
            finally { Pulisci(pre); }
        }

        [Fact]
        public void Macchine_Delete_RifiutataConRichiesteFattaSenza()
        {
            string pre = Unico("M5");
            int p = Impianto(pre), a = Macchina(p, pre + "A"), b = Macchina(p, pre + "B");
            try
            {
                var s = Macchine(p);
                Richiesta(a);
                Clic(s, "Elimina", pre + "A");
                Assert.Equal("notDeletable_hasChild", Testo(s, "mod_macchine1_lblWarning"));
                Assert.Equal(1L, Conta("macchine where idxmacchina = @p0", a));
                Assert.DoesNotContain("Elimina", Riga(s, pre + "A"));
                Clic(s, "Elimina", pre + "B");
                Assert.Equal(0L, Conta("macchine where idxmacchina = @p0", b));
                Assert.DoesNotContain(pre + "B", s.Html);
            }
            finally { Pulisci(pre); }
        }

        [Fact]
        public void Spostamenti_AtoBEIndietro()
        {
            string pre = Unico("S5");
            int a = Impianto(pre + "a"), b = Impianto(pre + "b"), m = Macchina(a, pre + "M");
            try
            {
                var s = new Site();
                s.Get("assegnazioniMacchineImpianti.aspx");
                s.PostBack(s.NameOf("ddlImpianto_A"), "", s.NameOf("ddlImpianto_A") + "=" + a);
                s.PostBack(s.NameOf("ddlImpianto_B"), "", s.NameOf("ddlImpianto_B") + "=" + b);
                Premi(s, "btnA2B");
                Assert.Equal("ErroreNoMaccSel", Testo(s, "lblWarning"));
                Assert.Equal(a, Db.Scalar("select idximpianto from macchine where idxmacchina = @p0", m));
                Clic(s, "Seleziona", pre + "M");
                Premi(s, "btnA2B");
                Assert.Equal(b, Db.Scalar("select idximpianto from macchine where idxmacchina = @p0", m));
                Assert.Contains("mod_macchine2$grViewShort", Riga(s, pre + "M"));
                Clic(s, "Seleziona", pre + "M");
                Premi(s, "btnB2A");
                Assert.Equal(a, Db.Scalar("select idximpianto from macchine where idxmacchina = @p0", m));
                Assert.Contains("mod_macchine1$grViewShort", Riga(s, pre + "M"));
            }
            finally { Pulisci(pre); }
        }

        [Fact]
        public void Famiglie_NuovaConMacchineERimossa()
        {
            string pre = Unico("F5"), nome = Unico("fam ");
            int p = Impianto(pre), m = Macchina(p, pre + "M");
            int max = (int)Db.Scalar("select coalesce(max(idxfammacc), 0) from anagfammacchine");
            try
            {
                var s = new Site();
                s.Get("famiglieMacchine.aspx");
                Premi(s, "btnNewFromEmpty");
                int f = (int)Db.Scalar("select max(idxfammacc) from anagfammacchine where idxfammacc > @p0 and descrizione = 'Nuova famiglia'", max);
                Clic(s, "Modifica", "<td>" + f + "</td>");
                Clic(s, "Salva", null, Regex.Match(Riga(s, "<td>" + f + "</td>"), "name=\"([^\"]*)\"").Groups[1].Value + "=" + nome);
                Assert.Equal(nome, Db.Scalar("select descrizione from anagfammacchine where idxfammacc = @p0", f));
                Clic(s, "Seleziona", nome);
                Premi(s, "btnShowAdd");
                Premi(s, "btnAddMacchine");
                Assert.Equal("pregoSelMacchFamMacch", Testo(s, "lblWarning"));
                s.PostBack(s.NameOf("txtCercaMacchine"), "", s.NameOf("txtCercaMacchine") + "=" + pre);
                Assert.Single(Regex.Matches(s.Html, "<option value=\"\\d+\">"));
                s.Post(s.NameOf("listMacchine") + "=" + m, s.NameOf("btnAddMacchine") + "=x");
                Assert.Equal(1L, Conta("macc2fam where idxfammacc = @p0 and idxmacchina = @p1", f, m));
                Assert.DoesNotContain("Elimina", Riga(s, nome));
                Clic(s, "Rimuovi", pre + "M");
                Assert.Equal(0L, Conta("macc2fam where idxfammacc = @p0", f));
                Clic(s, "Elimina", nome);
                Assert.Equal(0L, Conta("anagfammacchine where idxfammacc = @p0", f));
            }
            finally { Db.Exec("delete from anagfammacchine where idxfammacc > @p0 and descrizione in ('Nuova famiglia', @p1)", max, nome); Pulisci(pre); }
        }

        [Fact]
        public void AperturaImpianti_IntestazioniTradotte()
        {
            // a language of its own, so its vocabulary is read on this test's first page
            string l = Unico("t").Substring(0, 5), u = Unico("ap"), pre = Unico("0A5");
            Db.Exec("insert into lingue values (@p0, 'Prova'); insert into utente (dominio, username, lingua) values ('GIM', @p1, @p0);" +
                "insert into diritti values (@p1, 'GIM', 'GIM', 'GIM_USER'), (@p1, 'GIM', 'GIM', 'GIM_SU'); insert into vocabolario values ('giorno', @p0, 'Giorno ' || @p0)", l, u);
            Db.Exec("insert into aperturaimpianti values (@p0, 3, '07:30', '12:00')", Impianto(pre));
            try
            {
                var s = new Site("GIM\\" + u);
                s.Get("aperturaImpianti.aspx");
                Assert.Contains(">Giorno " + l + "</a></th>", s.Html);
                Assert.Contains("<td>" + pre + "</td><td>" + pre + "</td><td>3</td><td>07:30</td><td>12:00</td>", s.Html);
            }
            finally
            {
                Db.Exec("delete from diritti where username = @p0; delete from utente where username = @p0; delete from vocabolario where lingua = @p1; delete from lingue where cod_lingua = @p1", u, l);
                Pulisci(pre);
            }
        }

        [Fact]
        public void Calendario_ChiusuraDiOggi()
        {
            Assert.Equal(0L, Conta("calff where data = current_date"));
            try
            {
                var s = new Site();
                s.Get("calendChiusura.aspx");
                Premi(s, "btnNewFromEmpty");
                Assert.Equal("Chiusura", Db.Scalar("select descrizione from calff where data = current_date"));
                Assert.Contains("<td>" + DateTime.Today.ToString("dd/MM/yyyy") + "</td><td>Chiusura</td>", s.Html);
            }
            finally { Db.Exec("delete from calff where data = current_date"); }
        }

        [Fact]
        public void Calendario_PeriodoUnGiornoPerData_EOrdineErrato()
        {
            var inizio = new DateTime(2200 + new Random().Next(700), 12, 30);
            string descr = Unico("ferie ");
            try
            {
                var s = new Site();
                s.Get("calendChiusura.aspx");
                Premi(s, "btnShowInsPeriodo");
                s.Post(s.NameOf("txtDataFrom") + "=" + inizio.ToString("dd/MM/yyyy"), s.NameOf("txtDataTo") + "=" + inizio.AddDays(2).ToString("dd/MM/yyyy"),
                    s.NameOf("txtDescrizione") + "=" + descr, s.NameOf("btnInsPeriodo") + "=x");
                Assert.Equal(3L, Conta("calff where descrizione = @p0 and data between @p1 and @p2", descr, inizio, inizio.AddDays(2)));
                Premi(s, "btnShowInsPeriodo");
                s.Post(s.NameOf("txtDataFrom") + "=" + inizio.AddDays(9).ToString("dd/MM/yyyy"), s.NameOf("txtDataTo") + "=" + inizio.AddDays(5).ToString("dd/MM/yyyy"),
                    s.NameOf("txtDescrizione") + "=" + descr, s.NameOf("btnInsPeriodo") + "=x");
                Assert.Equal("OrdineDateErrato", Testo(s, "lblWarning"));
                Assert.Equal(3L, Conta("calff where descrizione = @p0", descr));
            }
            finally { Db.Exec("delete from calff where descrizione = @p0", descr); }
        }
    }
}
