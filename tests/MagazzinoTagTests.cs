/*
 * Exercises the warehouse pages for tags and their recoding view, resource types, spare-part
 * consumption for a request, and locations. Each test seeds its rows with Db inserts and drives
 * the page with Get, Post and PostBack on a Site. It then checks the stored columns and the
 * returned HTML, and deletes the seeded rows in a finally block. Grid rows are found by unique
 * codes from Unico, and edit fields are found by the end of their form names through Campo. Riga
 * returns an empty string for a missing row, so "does not contain" checks on it pass, while a
 * click on it fails its assert.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace GIM.Tests
{
    /// <summary>Warehouse screens: tags and synonyms, resource types, spare-part consumption, locations.</summary>
    public class MagazzinoTagTests
    {
        /// <summary>
        /// Upper-cases the 8 GUID hex digits, e.g. "T" plus 8 upper-case digits, giving codes
        /// unique across runs.
        /// </summary>
        static string Unico(string p) => p + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();

        /// <summary>
        /// Returns "" instead of null when no row contains testo; Clicca on that "" then fails with
        /// its "not found" message.
        /// </summary>
        static string Riga(Site s, string testo) => s.Html.Split(new[] { "<tr" }, StringSplitOptions.None).FirstOrDefault(r => r.Contains(testo)) ?? "";

        /// <summary>clicks the first postback link in html whose text starts with link</summary>
        static void Clicca(Site s, string html, string link, params string[] campi)
        {
            // Unlike an exact match, there is no closing "<" after link, so the text only has to
            // start with it; an empty link matches the first postback anchor in html, which is how
            // a request row is selected below.
            var m = Regex.Match(html, "__doPostBack\\(&#39;([^&]*)&#39;,&#39;([^&]*)&#39;\\)\">" + link);
            Assert.True(m.Success, link + " not found");
            s.PostBack(m.Groups[1].Value, m.Groups[2].Value, campi);
        }

        /// <summary>
        /// Takes the first current form field whose name contains grView and ends with fine, e.g.
        /// "txtDescr" or a control id such as "ctl03"; First throws when the grid is not in edit
        /// mode.
        /// </summary>
        static string Campo(Site s, string fine) => s.Fields().Keys.First(k => k.Contains("grView") && k.EndsWith(fine));

        /// <summary>
        /// A tag of class CL; orig is its original code and stays null for a tag that is not a
        /// synonym, and the code is returned so calls can be chained in declarations.
        /// </summary>
        static string Tag(string codice, string orig = null)
        {
            Db.Exec("insert into anagtags (tagcode, tagclass, descrizione, tagcodeorig) values (@p0, 'CL', 'descr', @p1)", codice, orig);
            return codice;
        }

        /// <summary>
        /// An item with the given code, returning its generated key.
        /// </summary>
        static int Item(string codice) => Convert.ToInt32(Db.Scalar("insert into anagitems (coditem, descrizione) values (@p0, 'ricambio') returning idxitem", codice));

        /// <summary>
        /// Posting btnMode switches between the tag list and the recoding view, as the captions
        /// "Mostra la ricodifica" and "Mostra i tag" show.
        /// </summary>
        static void Ricodifica(Site s) => s.Post(s.NameOf("btnMode") + "=x");

        [Fact]
        public void Tag_ElencoModificaEVista()
        {
            string t = Tag(Unico("T"));
            try
            {
                var s = new Site();
                s.Get("GIM_site/AnagTags.aspx");
                Assert.Contains("value=\"Mostra la ricodifica\"", s.Html);
                Clicca(s, Riga(s, t), "Edit");
                // The description box is found by its txtDescr suffix and posted with the Update
                // postback.
                Clicca(s, s.Html, "Update", Campo(s, "txtDescr") + "=nuova descr");
                Assert.Equal("nuova descr", Db.Scalar("select descrizione from anagtags where tagcode = @p0", t));
                Ricodifica(s);
                Assert.Contains("value=\"Mostra i tag\"", s.Html);
                Assert.Contains(">Codice originale</a>", s.Html);
                s.Post(s.NameOf("btnReset") + "=Reset");
                // The recoding view is still shown after a Reset postback.
                Assert.Contains("value=\"Mostra i tag\"", s.Html);  // the view is kept across postbacks
            }
            finally { Db.Exec("delete from anagtags where tagcode = @p0", t); }
        }

        [Fact]
        public void Sinonimi_CancellaSoloSenzaLegamiEOrigineVerificata()
        {
            // a is a plain tag, b a synonym whose original a exists, and c a synonym whose
            // original is a unique code never inserted; a is also linked to an item.
            string a = Tag(Unico("A")), b = Tag(Unico("B"), a), c = Tag(Unico("C"), Unico("X"));
            int i = Item(Unico("I"));
            Db.Exec("insert into tag2item values (@p0, @p1)", i, a);
            try
            {
                var s = new Site();
                s.Get("GIM_site/AnagTags.aspx");
                Ricodifica(s);
                // A tag linked to an item is listed without a Delete link. A synonym is shown
                // checked only when its original code exists as a tag, so b is checked and c is
                // not, and c can be deleted.
                Assert.DoesNotContain(">Delete<", Riga(s, a));
                Assert.Contains("checked", Riga(s, b));
                Assert.DoesNotContain("checked", Riga(s, c));
                Clicca(s, Riga(s, c), "Delete");
                Assert.Equal(0L, Db.Scalar("select count(*) from anagtags where tagcode = @p0", c));
            }
            finally { Db.Exec("delete from anagitems where idxitem = @p0; delete from anagtags where tagcode in (@p1, @p2, @p3)", i, a, b, c); }
        }

        [Fact]
        public void Sinonimi_SegnapostoRicodificato()
        {
            string a = Tag(Unico("A")), d = Unico("D");
            // The code and description that the page gives a placeholder tag come from the
            // configuration.
            string nuovo = ConfigurationManager.AppSettings["newTagCode"];
            try
            {
                var s = new Site();
                s.Get("GIM_site/AnagTags.aspx");
                Ricodifica(s);
                s.Post(s.NameOf("btnNewFromEmpty") + "=Nuovo");
                Assert.Equal(ConfigurationManager.AppSettings["newTagDescr"], Db.Scalar("select descrizione from anagtags where tagcode = @p0", nuovo));
                // Matching ">code<" selects the cell holding exactly the placeholder code, not a
                // longer code that contains it.
                Clicca(s, Riga(s, ">" + nuovo + "<"), "Edit");
                // Update renames the placeholder to d and sets its original code to a through the
                // field ending in $ctl02; the finally block deletes a and d, which now include the
                // former placeholder.
                Clicca(s, s.Html, "Update", Campo(s, "txtCode") + "=" + d, Campo(s, "$ctl02") + "=" + a);
                Assert.Equal(a, Db.Scalar("select tagcodeorig from anagtags where tagcode = @p0", d));
                Assert.Contains("checked", Riga(s, d));
            }
            finally { Db.Exec("delete from anagtags where tagcode in (@p0, @p1)", a, d); }
        }

        [Fact]
        public void TipoRisorsa_SegnapostoEModifica()
        {
            var s = new Site();
            s.Get("GIM_site/AnagTipoRisorsa.aspx");
            s.Post(s.NameOf("btnNewFromEmpty") + "=Nuovo");
            // A placeholder resource type is coded --NEW--; max picks the newest when earlier
            // placeholders are still in the table.
            object idx = Db.Scalar("select max(idxtiporisorsa) from anagtiporisorsa where codtiporisorsa = '--NEW--'");
            string cod = Unico("R");
            try
            {
                // The placeholder's currency must be the configured one, and the record counter
                // must read "N records of ~ M".
                Assert.Equal(ConfigurationManager.AppSettings["newValuta"], Db.Scalar("select valuta from anagtiporisorsa where idxtiporisorsa = @p0", idx));
                Assert.Matches("lblNumRec\">\\d+ records of ~ \\d+<", s.Html);
                Clicca(s, Riga(s, "--NEW--"), "Edit");
                // The field ending in ctl03 holds the resource code, replaced by a unique one that
                // must then appear on the page.
                Clicca(s, s.Html, "Update", Campo(s, "ctl03") + "=" + cod);
                Assert.Contains(cod, s.Html);
            }
            finally { Db.Exec("delete from anagtiporisorsa where idxtiporisorsa = @p0 or codtiporisorsa = @p1", idx, cod); }
        }

        [Fact]
        public void ConsumoRic_ArticoliDellaMacchinaEMovimento()
        {
            string t = Tag(Unico("T")), c1 = Unico("I"), c2 = Unico("I"), descr = Unico("richiesta ricambi ");
            int i1 = Item(c1), i2 = Item(c2);
            // Two statements in one command: item i1 is linked to tag t, and t to machine 1; i2
            // has no tag, so only i1 belongs to the machine.
            Db.Exec("insert into tag2item values (@p0, @p1); insert into tag2macc values (@p1, 1)", i1, t);
            // A request on machine 1 whose unique description identifies its row in the request
            // list; its number keys the stock movements.
            object num = Db.Scalar("insert into interventimtz (idxmacchina, idxpriorita, idxtipo, idxambito, descrizione) values (1, 1, 1, 1, @p0) returning numintmtz", descr);
            try
            {
                var s = new Site();
                s.Get("elencoRichieste.aspx");   // selecting the request in the list puts it in session
                // The empty link text clicks the first postback link in the request's row, which
                // selects it, so the consumption page works on this request.
                Clicca(s, Riga(s, descr), "");
                s.Get("GIM_site/ConsumoRic.aspx");
                // By default only the items tied to the request's machine through tags are listed,
                // so c1 is shown and c2 is not.
                Assert.Contains(c1, s.Html);
                Assert.DoesNotContain(c2, s.Html);
                Assert.Matches("hlReturn\" href=\"[^\"]*dettaglioIntervento.aspx\"", s.Html);
                // Showing all spare parts lists c2, and Select on its row records a movement of
                // quantity 1 against the request.
                Clicca(s, s.Html, "Mostra tutti i ricambi");
                Clicca(s, Riga(s, c2), "Select");
                Assert.Equal(1m, Db.Scalar("select qty from movmag where numintmtz = @p0 and idxitem = @p1", num, i2));
                // c2 must appear in the movements grid; the search starts where
                // mod_MovMag2Int_grView first appears, and Substring throws if the grid is absent.
                Assert.Contains(c2, s.Html.Substring(s.Html.IndexOf("mod_MovMag2Int_grView")));
            }
            finally { Db.Exec("delete from interventimtz where numintmtz = @p0; delete from anagitems where idxitem in (@p1, @p2); delete from anagtags where tagcode = @p3", num, i1, i2, t); }
        }

        [Fact]
        public void Locazioni_Modifica()
        {
            string cod = Unico("L");
            // A location seeded with a unique code and the description "loc".
            Db.Exec("insert into anaglocazioni (codlocazione, descrizione) values (@p0, 'loc')", cod);
            try
            {
                var s = new Site();
                s.Get("GIM_site/anagLocazioni.aspx");
                Clicca(s, Riga(s, cod), "Edit");
                // The field ending in ctl04 is the location's description.
                Clicca(s, s.Html, "Update", Campo(s, "ctl04") + "=magazzino");
                Assert.Equal("magazzino", Db.Scalar("select descrizione from anaglocazioni where codlocazione = @p0", cod));
            }
            finally { Db.Exec("delete from anaglocazioni where codlocazione = @p0", cod); }
        }
    }
}
