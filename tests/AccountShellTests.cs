/*
 * xUnit tests that drive the account and shell pages through a Site client, then check the URL,
 * the rendered HTML and the database rows. Helpers find __doPostBack links in the markup with
 * regular expressions and replay them. They also read label text by the end of its id, and add or
 * remove users and rights straight through Db. Rows a test makes get a random suffix from Unico
 * and are deleted in finally blocks, so repeated runs do not meet each other's data. Several tests
 * sign in as fixed accounts such as admin or utente and expect their names and rights to already
 * be in the database.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace GIM.Tests
{
    /// <summary>Account and shell screens: sign-in, enrolment, language, help, menus, users, vocabulary.</summary>
    public class AccountShellTests
    {
        /// <summary>
        /// Appends the first 8 hex digits of a new GUID (format "N" has no dashes), so "ze" becomes
        /// "ze" plus 8 characters, a name unlikely to clash between runs.
        /// </summary>
        static string Unico(string p) => p + Guid.NewGuid().ToString("N").Substring(0, 8);

        // clicks the link testo whose postback target contains target (in the grid row holding cella, if given)
        static void Clic(Site s, string target, string testo, string cella = null, string campo = "x=")
        {
            // With a cell value, the page is cut at each "<tr" and only the first chunk is
            // searched that holds both target and a cell whose whole text equals cella; First
            // throws when no row matches, failing the test before the regex runs.
            string html = cella == null ? s.Html : s.Html.Split(new[] { "<tr" }, StringSplitOptions.None).First(r => r.Contains(target) && r.Contains("<td>" + cella + "</td>"));
            // The markup encodes the quotes as &#39;, so the pattern captures the event target
            // (which must contain target) and the argument between them, and the link text must be
            // exactly testo followed at once by a tag.
            var m = Regex.Match(html, "__doPostBack\\(&#39;([^&]*" + Regex.Escape(target) + "[^&]*)&#39;,&#39;([^&]*)&#39;\\)\"[^>]*>" + testo + "<");
            Assert.True(m.Success, target + " " + testo);
            // campo defaults to "x="; callers pass a real name=value instead when the postback
            // must carry edited input, as the vocabulary Update does.
            s.PostBack(m.Groups[1].Value, m.Groups[2].Value, campo);
        }

        /// <summary>
        /// Takes the text, up to the next tag, of the first element whose id attribute ends with
        /// id; a failed match gives an empty group, so the result is "" rather than an error.
        /// </summary>
        static string Testo(Site s, string id) => Regex.Match(s.Html, "id=\"[^\"]*" + id + "\"[^>]*>([^<]*)<").Groups[1].Value;

        static void Elimina(string u) => Db.Exec("delete from diritti where username = @p0; delete from utente where username = @p0", u);

        /// <summary>
        /// sql is the text after "count(*) from", so callers pass a table with an optional where
        /// clause; the cast expects count to come back as a 64-bit integer.
        /// </summary>
        static long Conta(string sql, params object[] args) => (long)Db.Scalar("select count(*) from " + sql, args);

        static void Forza(Site s, string utente)
        {
            // The form is loaded first, and its field names are taken from that page with NameOf
            // before posting domain GIM, the user and the login button.
            s.Get("forceUser.aspx");
            s.Post(s.NameOf("txtDominio") + "=GIM", s.NameOf("txtUtente") + "=" + utente, s.NameOf("btnLogin") + "=x");
        }

        static void Inglese(Site s)
        {
            // Later requests on the same Site render in English once this runs, which the help and
            // top menu tests rely on.
            s.Get("chLang.aspx");
            Clic(s, "lnkLingua", "en - English");
        }

        [Fact]
        public void ForcedSignIn_LandsOnRememberedPage_LogOutReturnsToForm()
        {
            var s = new Site(Unico("GIM\\zf"));
            // The random identity has no user row, so the protected page ends on unauthorized; the
            // forced sign-in then lands back on vocabolario.aspx, the page first asked for.
            s.Get("vocabolario.aspx");
            Assert.EndsWith("/unauthorized", s.Url.AbsolutePath);
            Forza(s, "admin");
            Assert.EndsWith("/vocabolario.aspx", s.Url.AbsolutePath);
            s.Get("GIM_site/AnagTags.aspx");
            // Logging out from a page in a subfolder still has to reach the root form, hence Equal
            // on the full path rather than EndsWith.
            Clic(s, "btnLogOut", "Esci");
            Assert.Equal("/forceUser.aspx", s.Url.AbsolutePath);
        }

        [Fact]
        public void ForcedSignIn_UnknownUser_KeepsFormWithMessage()
        {
            var s = new Site();
            // The user name is random, so no such user exists and the form stays with its message.
            Forza(s, Unico("nessuno"));
            Assert.EndsWith("/forceUser.aspx", s.Url.AbsolutePath);
            Assert.Equal("Utente non autorizzato", Testo(s, "lblMessaggio"));
        }

        [Fact]
        public void AutoEnroll_CreatesUserWithBasicRight()
        {
            string u = Unico("ze");
            var s = new Site("GIM\\" + u);
            try
            {
                s.Get("");
                s.Get("autoEnroll.aspx");
                s.Post("txtCognome=Verdi", "txtNome=Anna", "txtEmail=a@example.com", "btnSave=x");
                Assert.EndsWith("/menu.aspx", s.Url.AbsolutePath);
                Assert.Contains("Verdi Anna", s.Html);
                // cdc, modulo and cod_funzione are joined with slashes into one value, so
                // GIM/GIM/GIM_USER checks all three at once; Scalar reads only the first row.
                Assert.Equal("GIM/GIM/GIM_USER", Db.Scalar("select cdc || '/' || modulo || '/' || cod_funzione from diritti where username = @p0", u));
                (s = new Site("GIM\\" + u)).Get("");
                Assert.EndsWith("/menu", s.Url.AbsolutePath);
            }
            finally { Elimina(u); }
        }

        [Fact]
        public void AutoEnroll_EmptySurname_StopsAtItsValidator()
        {
            var s = new Site("GIM\\" + Unico("ze"));
            s.Get("autoEnroll.aspx");
            // the browser checks it before posting
            Assert.Contains("rfvCognome.controltovalidate = \"txtCognome\"", s.Html);
            Assert.Contains("rfvCognome.evaluationfunction = \"RequiredFieldValidatorEvaluateIsValid\"", s.Html);
        }

        [Fact]
        public void Language_English_TranslatesPages()
        {
            var s = new Site("GIM\\utente");
            s.Get("menu.aspx");
            // The user label is a link to the language page, and its text shows the Italian
            // default.
            Clic(s, "lblUser", "Utente: Bianchi Luca");
            Assert.EndsWith("/chLang.aspx", s.Url.AbsolutePath);
            Assert.Contains(">it - Italiano<", s.Html);
            Assert.Equal("Gestione Manutenzione", Testo(s, "lblTitle"));
            // The same label ids are read before and after the switch, so the changed text comes
            // from the chosen language, not from another control.
            Clic(s, "lnkLingua", "en - English");
            Assert.Equal("Maintenance Management", Testo(s, "lblTitle"));
            Assert.Equal("Language", Testo(s, "lblTitolo"));
            Assert.Contains(">Requests<", s.Html);
        }

        [Fact]
        public void Help_LinksToPageOfLanguage()
        {
            var s = new Site("GIM\\utente");
            Inglese(s);
            s.Get("help.aspx");
            // The help link follows the session language, here en, and the static page at that
            // path must answer 200.
            Assert.Contains("href=\"help/en/index.html\"", s.Html);
            s.Get("help/en/index.html");
            Assert.Equal(200, (int)s.Response.StatusCode);
        }

        [Fact]
        public void TopMenu_ClockTicks_LinkTogglesSideMenu()
        {
            var s = new Site("GIM\\utente");
            s.Get("menu.aspx");
            string ora = Testo(s, "lblDateTime");
            // Waits over a second so the clock text after the timer postback can differ from the
            // first rendering.
            Thread.Sleep(1100);
            // The timer's postback name is taken from the page's script registration ("uniqueID"
            // ending in Timer1) and posted with no argument.
            s.PostBack(Regex.Match(s.Html, "\"uniqueID\":\"([^\"]*Timer1)\"").Groups[1].Value);
            Assert.NotEqual(ora, Testo(s, "lblDateTime"));
            // The first click removes the side tree from the markup, and the second brings it
            // back, so the shown/hidden state carries across postbacks.
            Clic(s, "lnkShowHide", "Mostra/nascondi menu");
            Assert.DoesNotContain("tvMenuSx", s.Html);
            Clic(s, "lnkShowHide", "Mostra/nascondi menu");
            Assert.Contains("tvMenuSx", s.Html);
        }

        [Fact]
        public void TopMenu_Update_KeepsForcedUserAndLanguage()
        {
            var s = new Site();
            Forza(s, "utente");
            Inglese(s);
            s.Get("menu.aspx");
            // After Update the label and logout text must still be English and name the forced
            // user, so neither the forced sign-in nor the language is lost on the postback.
            Clic(s, "btnUpdate", "Update");
            Assert.EndsWith("/menu.aspx", s.Url.AbsolutePath);
            Assert.Equal("User: Bianchi Luca", Testo(s, "lblUser"));
            Assert.Equal("Log out", Testo(s, "btnLogOut"));
        }

        [Fact]
        public void Home_HidesLinksWithoutRight()
        {
            var s = new Site("GIM\\utente");
            s.Get("menu.aspx");
            Assert.Equal("Come iniziare", Testo(s, "mod_main_help_lblTitle"));
            // utente lacks the right behind hlConsRic, so that link is rendered with class hidden;
            // the identity of a plain new Site() sees it without that class.
            Assert.Contains("hlConsRic\" class=\"hidden", s.Html);
            s = new Site();
            s.Get("menu.aspx");
            Assert.DoesNotContain("hlConsRic\" class=\"hidden", s.Html);
        }

        [Fact]
        public void Superusers_PromoteAndDemoteSelectedUser()
        {
            // su counts the GIM_SU rows of one user and is reused for the check after promotion
            // and after demotion.
            string u = Unico("zs"), su = "diritti where username = @p0 and cod_funzione = 'GIM_SU'";
            // The test user starts with only the basic right, so its superuser count goes from 0
            // to 1 and back to 0.
            Db.Exec("insert into utente (dominio, username, cognome, nome) values ('GIM', @p0, 'Neri', 'Ugo'); insert into diritti values (@p0, 'GIM', 'GIM', 'GIM_USER')", u);
            try
            {
                var s = new Site();
                s.Get("gestUtentiGIM.aspx");
                // The row is found by a cell whose whole text is u, in a row that also names the
                // users grid.
                Clic(s, "grViewUsers", "Select", u);
                s.Post(s.NameOf("btnPromuovi") + "=x");
                Assert.Equal(1L, Conta(su, u));
                Clic(s, "grViewSuperusers", "Select", u);
                s.Post(s.NameOf("btnDeclassa") + "=x");
                Assert.Equal(0L, Conta(su, u));
            }
            finally { Elimina(u); }
        }

        [Fact]
        public void Superusers_NoSelection_WarnsAndChangesNothing()
        {
            var s = new Site();
            s.Get("gestUtentiGIM.aspx");
            // All superuser rights are counted before and after the post, so no row may change for
            // any user.
            long prima = Conta("diritti where cod_funzione = 'GIM_SU'");
            s.Post(s.NameOf("btnPromuovi") + "=x");
            Assert.Equal("Nessun utente selezionato.", Testo(s, "lblWarning"));
            Assert.Equal(prima, Conta("diritti where cod_funzione = 'GIM_SU'"));
        }

        [Fact]
        public void Vocabulary_EditedTranslationShowsOnNextPage()
        {
            // a language of its own: the translations shown are this test's only
            string l = Unico("t").Substring(0, 5), u = Unico("zv"), voc = "vocabolario where lemma = 'titVocabolario' and lingua = @p0";
            // Substring(0, 5) keeps the language code at 5 characters ("t" plus 4 hex digits); the
            // user gets that language and both the basic and the superuser right.
            Db.Exec("insert into lingue values (@p0, 'Prova'); insert into utente (dominio, username, lingua) values ('GIM', @p1, @p0);" +
                "insert into diritti values (@p1, 'GIM', 'GIM', 'GIM_USER'), (@p1, 'GIM', 'GIM', 'GIM_SU')", l, u);
            try
            {
                var s = new Site("GIM\\" + u);
                s.Get("vocabolario.aspx");
                s.Post(s.NameOf("txtNewLemma") + "=titVocabolario", s.NameOf("btnNewLemma") + "=x");
                Assert.Equal(1L, Conta(voc, l));
                // The counter reads "1 (1)" because the new language holds only the lemma just
                // created.
                Assert.Equal("1 (1)", Testo(s, "lblNumRec"));
                Clic(s, "Mod_vocabolario1", "Select", "titVocabolario");
                Clic(s, "Mod_lemmiVocab1", "Edit", l);
                // The translation box is found by its title attribute and posted with "Voc " plus
                // the language code; the check then builds the same value in SQL as 'Voc ' ||
                // lingua.
                Clic(s, "Mod_lemmiVocab1", "Update", null, Regex.Match(s.Html, "name=\"([^\"]*lemmiVocab1[^\"]*)\" title=\"traduzione\"").Groups[1].Value + "=Voc " + l);
                Assert.Equal(1L, Conta(voc + " and traduzione = 'Voc ' || lingua", l));
                // Leaving for another page and coming back shows the edited title, so pages pick
                // up the translation saved through the grid.
                s.Get("help.aspx");
                s.Get("vocabolario.aspx");
                Assert.Equal("Voc " + l, Testo(s, "lblTitolo"));
                // updateVoc reads the vocabulary again and returns to the page it was opened from
                Db.Exec("update vocabolario set traduzione = 'Nuovo' where lingua = @p0", l);
                s.Get("updateVoc.aspx");
                Assert.EndsWith("/vocabolario.aspx", s.Url.AbsolutePath);
                Assert.Equal("Nuovo", Testo(s, "lblTitolo"));
            }
            finally { Db.Exec("delete from vocabolario where lingua = @p0; delete from lingue where cod_lingua = @p0", l); Elimina(u); }
        }

        [Fact]
        public void Vocabulary_EmptyLemma_IsNotCreated()
        {
            var s = new Site();
            s.Get("vocabolario.aspx");
            long prima = Conta("vocabolario");
            // An empty lemma is posted, and the total row count of vocabolario must not change.
            s.Post(s.NameOf("txtNewLemma") + "=", s.NameOf("btnNewLemma") + "=x");
            Assert.Equal(prima, Conta("vocabolario"));
        }

        [Fact]
        public void Anagrafiche_RenderForSignedInUser()
        {
            var s = new Site("GIM\\utente");
            s.Get("");
            // The root is requested first, as in the enrolment test, before the table management
            // page, which must show the user's name.
            s.Get("gestAnagrTbl.aspx");
            Assert.Contains("Bianchi Luca", s.Html);
        }
    }
}
