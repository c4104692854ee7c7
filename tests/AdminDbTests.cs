/*
 * Tests for Default2.aspx, a page that compares installed and required database versions and runs
 * update, reset and step scripts. Test opens the TestAppConnectionString entry and Db opens
 * AppConnectionString; the reset and step tests check their effects through Test. The production
 * update is checked through the page's own version label. Tests that remove version rows rely on
 * the page's scripts or a finally block to restore version 1.
 */
using System.Configuration;
using Npgsql;
using Xunit;

namespace GIM.Tests
{
    public class AdminDbTests
    {
        /// <summary>
        /// Opens a new connection per call and returns the first column of the first row; several
        /// statements separated by semicolons go as one command, as the step test sends.
        /// </summary>
        static object Test(string sql)
        {
            using (var c = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["TestAppConnectionString"].ConnectionString))
            using (var cmd = new NpgsqlCommand(sql, c))
            {
                c.Open();
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Matches the exact id and takes everything up to &lt;/span&gt; lazily, so inner markup
        /// such as &lt;b&gt; stays in the result.
        /// </summary>
        static string Label(Site s, string id) => System.Text.RegularExpressions.Regex.Match(s.Html, "id=\"" + id + "\">(.*?)</span>").Groups[1].Value;

        [Fact]
        public void Versions_AndButtonStates()
        {
            var s = new Site();
            s.Get("Default2.aspx");
            Assert.Equal("Versione DB Installata: <b>1</b> / Richiesta: <b>1</b>", Label(s, "lblDbAppVers"));
            Assert.Equal("Versione DB Installata: <b>1</b> / Richiesta: <b>1</b>", Label(s, "lblDbVocVers"));
            // With installed and required versions both at 1, the two production buttons render
            // disabled.
            Assert.Matches("name=\"btnUpdDbProd\"[^>]*disabled", s.Html);
            Assert.Matches("name=\"btnCreaDbProd\"[^>]*disabled", s.Html);
        }

        [Fact]
        public void UpdateProduction_RunsTheMissingScripts()
        {
            // Removing version 1 makes the installed version read 0, which the update then
            // restores.
            Db.Exec("delete from app_versione where versione = 1");
            var s = new Site();
            s.Get("Default2.aspx");
            Assert.Equal("Versione DB Installata: <b>0</b> / Richiesta: <b>1</b>", Label(s, "lblDbAppVers"));
            s.Post("btnUpdDbProd=x");
            Assert.Equal("Aggiornato DB di produzione!", Label(s, "lblResult"));
            s.Get("Default2.aspx");
            Assert.Equal("Versione DB Installata: <b>1</b> / Richiesta: <b>1</b>", Label(s, "lblDbAppVers"));
        }

        [Fact]
        public void ResetTestDb_RebuildsItFromScriptZero()
        {
            // A marker row goes into the test database; rebuilding from script zero must drop it
            // and bring the highest version back to 1.
            Test("insert into anagtipoguasto (descrizione) values ('segno del test')");
            var s = new Site();
            s.Get("Default2.aspx");
            s.Post("btnResetDbTest=x");
            Assert.Equal("Rigenerato il DB di test!", Label(s, "lblResult"));
            Assert.Equal(0L, Test("select count(*) from anagtipoguasto where descrizione = 'segno del test'"));
            // max(versione) comes back as a 32-bit int, unlike count(*), hence 1 and not 1L.
            Assert.Equal(1, Test("select max(versione) from app_versione"));
        }

        [Fact]
        public void StepsOnTestDb_RunOnlyThoseScripts_WithinTheRequiredVersion()
        {
            // Version 1, the view v_alldata and a marker row are changed together: steps 1 to 7
            // must restore the version and the view (queried with "where false" just to prove it
            // exists) but, unlike a reset, keep the marker.
            Test("delete from app_versione where versione = 1; drop view v_alldata; insert into anagtipoguasto (descrizione) values ('segno degli step')");
            var s = new Site();
            s.Get("Default2.aspx");
            s.Post("txtStepFrom=1", "txtStepTo=7", "btnDoReqUpdDbTest=x");
            Assert.Equal("Eseguiti gli step per il DB di test!", Label(s, "lblResult"));
            Assert.Equal(1, Test("select max(versione) from app_versione"));
            Assert.Equal(0L, Test("select count(*) from v_alldata where false"));
            Assert.Equal(1L, Test("select count(*) from anagtipoguasto where descrizione = 'segno degli step'"));
        }

        [Fact]
        public void CreateAndLibraryButtons_AnswerTheirMessages()
        {
            // Clearing every app version and setting voc to 0 puts both below the required 1
            // before the buttons are posted; the finally block reinserts versions 0 and 1,
            // skipping any that exist, and sets voc back to 1.
            Db.Exec("delete from app_versione; update sw_versioni set versione = 0 where nome = 'voc'");
            try
            {
                var s = new Site();
                s.Get("Default2.aspx");
                s.Post("btnCreaDbProd=x");
                Assert.Equal("Funzione disattivata", Label(s, "lblResult"));
                s.Post("btnUpdVocab=x");
                Assert.Equal("...non implementato...", Label(s, "lblResult"));
            }
            finally
            {
                Db.Exec("insert into app_versione (versione) values (0), (1) on conflict do nothing; update sw_versioni set versione = 1 where nome = 'voc'");
            }
        }
    }
}
