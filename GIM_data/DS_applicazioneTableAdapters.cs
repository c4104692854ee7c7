/*
 * Data access layer for the typed tables. Each adapter class runs fixed SQL against PostgreSQL
 * through Npgsql and returns either a freshly filled typed table or an affected-row count.
 * TableAdapterBase supplies the shared steps: it reads the connection string from configuration
 * and builds a command whose i-th argument binds to @pi. It then fills a new table, executes a
 * non-query, or reads one scalar. Every call opens and disposes its own connection, so adapters
 * hold no state between calls. Stored functions are called with select, and their single result is
 * read as an int.
 */
using System;
using System.Configuration;
using System.Data;
using System.Text.RegularExpressions;
using Npgsql;
using static GIM_data.DS_applicazione;

namespace GIM_data.DS_applicazioneTableAdapters {
    /// <summary>
    /// Base degli adapter: connessione da AppConnectionString, comandi con parametri @p0, @p1, ...
    /// </summary>
    public abstract class TableAdapterBase {
        /// <summary>
        /// Read from configuration on every access. If the AppConnectionString entry is absent, the
        /// indexer yields null and reading .ConnectionString throws NullReferenceException.
        /// </summary>
        protected static string connString => ConfigurationManager.ConnectionStrings["AppConnectionString"].ConnectionString;

        protected static NpgsqlCommand comando(NpgsqlConnection conn, string sql, object[] args) {
            NpgsqlCommand cmd = new NpgsqlCommand(sql, conn);
            for (int i = 0; i < args.Length; i++) {
                // A null argument is sent as DBNull, which reaches the database as SQL NULL;
                // AddWithValue infers the parameter type from the value.
                cmd.Parameters.AddWithValue("p" + i, args[i] ?? DBNull.Value);
            }
            return cmd;
        }

        /// <summary>
        /// Riempie una nuova tabella tipizzata con il risultato della query.
        /// </summary>
        protected T fill<T>(string sql, params object[] args) where T : DataTable, new() {
            // Always starts from a new, empty table, so results never merge with earlier data, and
            // the table's row factory makes the loaded rows typed.
            T tabella = new T();
            using (NpgsqlConnection conn = new NpgsqlConnection(connString))
            using (NpgsqlCommand cmd = comando(conn, sql, args))
            using (NpgsqlDataAdapter da = new NpgsqlDataAdapter(cmd)) {
                // The data adapter opens the closed connection for the duration of Fill and closes
                // it again, so no explicit Open is needed here, unlike in exec and scalar.
                da.Fill(tabella);
            }
            return tabella;
        }

        /// <summary>
        /// Esegue un comando e restituisce le righe toccate.
        /// </summary>
        protected int exec(string sql, params object[] args) {
            using (NpgsqlConnection conn = new NpgsqlConnection(connString))
            using (NpgsqlCommand cmd = comando(conn, sql, args)) {
                // ExecuteNonQuery requires an open connection, unlike Fill.
                conn.Open();
                // Returns the number of rows affected. An insert with on conflict do nothing that
                // hits an existing row reports 0, and an update whose where clause matches nothing
                // also reports 0.
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Esegue una query e restituisce il primo valore (null se assente o NULL).
        /// </summary>
        protected object scalar(string sql, params object[] args) {
            using (NpgsqlConnection conn = new NpgsqlConnection(connString))
            using (NpgsqlCommand cmd = comando(conn, sql, args)) {
                conn.Open();
                // ExecuteScalar returns null when the query yields no rows and DBNull when the
                // first column is SQL NULL; both cases reach the caller as null.
                object val = cmd.ExecuteScalar();
                return val == DBNull.Value ? null : val;
            }
        }

        protected int? scalarInt(string sql, params object[] args) {
            object val = scalar(sql, args);
            // Convert.ToInt32 accepts any numeric result, so a bigint (long) or numeric value from
            // a stored function becomes int, and a value above int.MaxValue throws
            // OverflowException. Null passes through as a null int?.
            return val == null ? (int?)null : Convert.ToInt32(val);
        }

        /// <summary>
        /// Stringa vuota come NULL (colonne facoltative con chiave esterna).
        /// </summary>
        protected static string nullSeVuoto(string val) => string.IsNullOrWhiteSpace(val) ? null : val;
    }

    #region impianti e macchine

    /// <summary>
    /// Plant adapter. Keys 0 and 1 are protected only by the where clauses in Update and Delete,
    /// not by any check in C#.
    /// </summary>
    public class AnagImpiantiTableAdapter : TableAdapterBase {
        const string sel = "select idximpianto, codimpianto, descrizione, tipoimpianto, datainizio, datafine from anagimpianti";

        /// <summary>
        /// All plants, ordered by key.
        /// </summary>
        public AnagImpiantiDataTable GetData() => fill<AnagImpiantiDataTable>(sel + " order by idximpianto");

        /// <summary>
        /// The key is not passed; the database assigns it. A null tipoImpianto is stored as an
        /// empty string, not NULL.
        /// </summary>
        public int Insert(string codImpianto, string descrizione, string tipoImpianto, DateTime dataInizio, DateTime dataFine) =>
            exec("insert into anagimpianti (codimpianto, descrizione, tipoimpianto, datainizio, datafine) values (@p0, @p1, @p2, @p3, @p4)",
                codImpianto, descrizione, tipoImpianto ?? "", dataInizio, dataFine);

        // gli impianti 0 e 1 sono di sistema: non si modificano né si cancellano
        public int Update(string codImpianto, string descrizione, string tipoImpianto, DateTime dataInizio, DateTime dataFine, int Original_idxImpianto) =>
            exec("update anagimpianti set codimpianto = @p0, descrizione = @p1, tipoimpianto = @p2, datainizio = @p3, datafine = @p4 where idximpianto = @p5 and idximpianto > 1",
                codImpianto, descrizione, tipoImpianto ?? "", dataInizio, dataFine, Original_idxImpianto);

        /// <summary>
        /// For key 0 or 1, the delete matches nothing and returns 0 without raising an exception.
        /// </summary>
        public int Delete(int Original_idxImpianto) =>
            exec("delete from anagimpianti where idximpianto = @p0 and idximpianto > 1", Original_idxImpianto);

        /// <summary>
        /// Clona l'impianto (nuova chiave, codice con suffisso) e restituisce la nuova chiave.
        /// </summary>
        public int? sp_clonaImpianto(int idxImpianto) => scalarInt("select sp_clonaimpianto(@p0)", idxImpianto);
    }

    /// <summary>
    /// Machine adapter: reads come from the v_macchine view, while writes go to the macchine table.
    /// </summary>
    public class MacchineTableAdapter : TableAdapterBase {
        const string sel = "select * from v_macchine";

        public v_macchineDataTable GetData() => fill<v_macchineDataTable>(sel + " order by codmacchina");
        /// <summary>
        /// Filters by plant and sorts by machine code; an unknown plant yields an empty table.
        /// </summary>
        public v_macchineDataTable getByIdxImpianto(int idxImpianto) => fill<v_macchineDataTable>(sel + " where idximpianto = @p0 order by codmacchina", idxImpianto);

        /// <summary>
        /// Macchine scelte dall'utente per l'analisi (filtri salvati di impianti e macchine).
        /// </summary>
        public v_macchineDataTable getByUtente(string userNameAD) =>
            fill<v_macchineDataTable>(sel + " where idxmacchina in (select idxmacchina from filtmac where usernamead = @p0)" +
                " and idximpianto in (select idximpianto from filtimp where usernamead = @p0) order by codmacchina", userNameAD);

        /// <summary>
        /// The key is assigned by the database; null modello or matricola values are stored as
        /// empty strings.
        /// </summary>
        public int Insert(int idxImpianto, string codMacchina, string nomeMacchina, string modello, string matricola, int anno, int idxLocazione, int criticita, DateTime dataInizio, DateTime dataFine) =>
            exec("insert into macchine (idximpianto, codmacchina, nomemacchina, modello, matricola, anno, idxlocazione, criticita, datainizio, datafine) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9)",
                idxImpianto, codMacchina, nomeMacchina, modello ?? "", matricola ?? "", anno, idxLocazione, criticita, dataInizio, dataFine);

        /// <summary>
        /// Can move the machine to another plant through idxImpianto. Returns 0 when
        /// Original_idxMacchina does not exist.
        /// </summary>
        public int Update(int idxImpianto, string codMacchina, string nomeMacchina, string modello, string matricola, int anno, int idxLocazione, int criticita, DateTime dataInizio, DateTime dataFine, int Original_idxMacchina) =>
            exec("update macchine set idximpianto = @p0, codmacchina = @p1, nomemacchina = @p2, modello = @p3, matricola = @p4, anno = @p5, idxlocazione = @p6, criticita = @p7, datainizio = @p8, datafine = @p9 where idxmacchina = @p10",
                idxImpianto, codMacchina, nomeMacchina, modello ?? "", matricola ?? "", anno, idxLocazione, criticita, dataInizio, dataFine, Original_idxMacchina);

        public int Delete(int Original_idxMacchina) => exec("delete from macchine where idxmacchina = @p0", Original_idxMacchina);

        /// <summary>
        /// Clona la macchina (nuova chiave, codice con suffisso, stesse famiglie) e restituisce la nuova chiave.
        /// </summary>
        public int? sp_clonaMacchina(int idxMacchina) => scalarInt("select sp_clonamacchina(@p0)", idxMacchina);

        /// <summary>
        /// Sposta la macchina sull'impianto indicato; restituisce le righe cambiate.
        /// </summary>
        public int sp_spostaMacchina(int idxMacchina, int idxImpianto) => scalarInt("select sp_spostamacchina(@p0, @p1)", idxMacchina, idxImpianto) ?? 0;
    }

    public class AnagLocazioniTableAdapter : TableAdapterBase {
        /// <summary>
        /// Locations are only read and updated here; there is no insert or delete.
        /// </summary>
        public AnagLocazioniDataTable GetData() => fill<AnagLocazioniDataTable>("select idxlocazione, codlocazione, descrizione from anaglocazioni order by codlocazione");
        public int Update(string codLocazione, string descrizione, int Original_idxLocazione) =>
            exec("update anaglocazioni set codlocazione = @p0, descrizione = @p1 where idxlocazione = @p2", codLocazione, descrizione, Original_idxLocazione);
    }

    public class AperturaImpiantiTableAdapter : TableAdapterBase {
        /// <summary>
        /// Inner join, so opening rows whose plant is absent from anagimpianti are left out; plant
        /// code and description are added to each row.
        /// </summary>
        const string sel = "select a.idximpianto, a.giorno, a.orainizio, a.orafine, i.codimpianto, i.descrizione as descrimpianto from aperturaimpianti a join anagimpianti i on i.idximpianto = a.idximpianto";

        public AperturaImpiantiDataTable GetData() => fill<AperturaImpiantiDataTable>(sel + " order by i.codimpianto, a.giorno");
    }

    public class AnagFamMacchineTableAdapter : TableAdapterBase {
        public AnagFamMacchineDataTable GetData() => fill<AnagFamMacchineDataTable>("select idxfammacc, descrizione from anagfammacchine order by descrizione");
        public int Insert(string descrizione) => exec("insert into anagfammacchine (descrizione) values (@p0)", descrizione);
        public int Update(string descrizione, int Original_idxFamMacc) =>
            exec("update anagfammacchine set descrizione = @p0 where idxfammacc = @p1", descrizione, Original_idxFamMacc);
        public int Delete(int Original_idxFamMacc) => exec("delete from anagfammacchine where idxfammacc = @p0", Original_idxFamMacc);
    }

    public class Macc2FamTableAdapter : TableAdapterBase {
        /// <summary>
        /// Machines of one family, with code and name taken from the machine table.
        /// </summary>
        public Macc2FamDataTable getByFam(int idxFamMacc) =>
            fill<Macc2FamDataTable>("select f.idxmacchina, f.idxfammacc, m.codmacchina, m.nomemacchina from macc2fam f join macchine m on m.idxmacchina = f.idxmacchina where f.idxfammacc = @p0 order by m.codmacchina", idxFamMacc);
        /// <summary>
        /// A link that already exists makes the insert skip and return 0 instead of failing.
        /// </summary>
        public int InsertQuery(int idxMacchina, int idxFamMacc) =>
            exec("insert into macc2fam (idxmacchina, idxfammacc) values (@p0, @p1) on conflict do nothing", idxMacchina, idxFamMacc);
        /// <summary>
        /// Both halves of the pair are required; only that single link is removed.
        /// </summary>
        public int Delete(int Original_idxMacchina, int Original_idxFamMacc) =>
            exec("delete from macc2fam where idxmacchina = @p0 and idxfammacc = @p1", Original_idxMacchina, Original_idxFamMacc);
    }

    /// <summary>
    /// Valori (value, label, conditio) per selettori e liste. La condizione "where" accettata è
    /// solo della forma  conditio = 'valore'  e viene passata come parametro.
    /// </summary>
    public class SelettoriTableAdapter : TableAdapterBase {
        /// <summary>
        /// Every plant row gets conditio '*', so a filter such as conditio = '5' returns no plants,
        /// and only '*' returns them all.
        /// </summary>
        const string selImpianti = "select idximpianto::text as value, codimpianto || ' - ' || descrizione as label, '*'::text as conditio from anagimpianti";
        /// <summary>
        /// Machine rows carry their plant key as conditio, so conditio = '5' lists the machines of
        /// plant 5.
        /// </summary>
        const string selMacchine = "select idxmacchina::text as value, codmacchina || ' - ' || nomemacchina as label, idximpianto::text as conditio from macchine";

        /// <summary>
        /// Accepts only conditio = 'text', in any letter case and with optional spaces. Inside the
        /// quotes, a doubled quote stands for a single quote; the quoted text is captured in group
        /// 1.
        /// </summary>
        static readonly Regex reConditio = new Regex(@"^\s*conditio\s*=\s*'((?:[^']|'')*)'\s*$", RegexOptions.IgnoreCase);

        /// <summary>
        /// Wraps the base query as subquery s so that filtering and ordering apply to the computed
        /// value, label and conditio columns.
        /// </summary>
        private SelettoreDataTable seleziona(string sql, string where) {
            // A null, empty or blank where means no filter: all rows are returned, ordered by
            // label.
            if (string.IsNullOrWhiteSpace(where)) {
                return fill<SelettoreDataTable>($"select * from ({sql}) s order by s.label");
            }
            Match m = reConditio.Match(where);
            // Any other shape, such as conditio in (...) or extra clauses, throws
            // ArgumentException and never reaches the database.
            if (!m.Success) {
                throw new ArgumentException("Condizione di selezione non supportata: " + where);
            }
            // The captured text is un-escaped and bound as @p0; for example, "conditio = 'a''b'"
            // filters on a'b. The where text itself never becomes part of the SQL.
            return fill<SelettoreDataTable>($"select * from ({sql}) s where s.conditio = @p0 order by s.label", m.Groups[1].Value.Replace("''", "'"));
        }

        /// <summary>
        /// The parameterless overloads pass null and take the no-filter path.
        /// </summary>
        public SelettoreDataTable getSelImpianti() => seleziona(selImpianti, null);
        public SelettoreDataTable getSelImpianti(string where) => seleziona(selImpianti, where);
        public SelettoreDataTable getSelMacchine() => seleziona(selMacchine, null);
        public SelettoreDataTable getSelMacchine(string where) => seleziona(selMacchine, where);
        /// <summary>
        /// Fault types and machine families are fixed lists with conditio '*' and have no filtered
        /// variant.
        /// </summary>
        public SelettoreDataTable getSelTipoGuasto() =>
            fill<SelettoreDataTable>("select idxtipo::text as value, descrizione as label, '*'::text as conditio from anagtipoguasto order by descrizione");
        public SelettoreDataTable getSelFamMacchine() =>
            fill<SelettoreDataTable>("select idxfammacc::text as value, descrizione as label, '*'::text as conditio from anagfammacchine order by descrizione");

        /// <summary>
        /// Periodi di analisi predefiniti (mod_periodoAnalisi): il primo è il periodo libero.
        /// </summary>
        public SelettoreDataTable getSelPeriodi() =>
            fill<SelettoreDataTable>("select value, label, '*'::text as conditio from (values (0, '0', '--'), (1, '1_today', 'oggi'), (2, '2_yesterday', 'ieri'), " +
                "(3, '3_last_7', 'ultimi 7 giorni'), (4, '4_this_week', 'questa settimana'), (5, '5_last_30', 'ultimi 30 giorni'), (6, '6_this_month', 'questo mese'), " +
                "(7, '7_last_month', 'mese scorso'), (8, '8_this_year', 'quest''anno'), (9, '9_last_year', 'anno scorso')) p(ord, value, label) order by ord");
    }

    #endregion

    #region anagrafiche

    public class AnagStatiTableAdapter : TableAdapterBase {
        const string sel = "select idxstato, descrizione, stile from anagstati";
        /// <summary>
        /// Ordered by key, which the priority-style tables also use as their display order.
        /// </summary>
        public AnagStatiDataTable GetData() => fill<AnagStatiDataTable>(sel + " order by idxstato");
        /// <summary>
        /// Returns zero or one row; an unknown state gives an empty table.
        /// </summary>
        public AnagStatiDataTable getByIdxStato(int idxStato) => fill<AnagStatiDataTable>(sel + " where idxstato = @p0", idxStato);
    }

    public class AnagPrioritaTableAdapter : TableAdapterBase {
        const string sel = "select idxpriorita, descrizione, stile from anagpriorita";
        public AnagPrioritaDataTable GetData() => fill<AnagPrioritaDataTable>(sel + " order by idxpriorita");
        public AnagPrioritaDataTable getByIdxPriorita(int idxPriorita) => fill<AnagPrioritaDataTable>(sel + " where idxpriorita = @p0", idxPriorita);
        /// <summary>
        /// Returns null when the table is empty, because max over no rows is SQL NULL, which scalar
        /// turns into null.
        /// </summary>
        public int? getMaxPriorita() => scalarInt("select max(idxpriorita) from anagpriorita");
        /// <summary>
        /// Unlike most registries here, the priority key is supplied by the caller rather than
        /// generated by the database.
        /// </summary>
        public int Insert(int idxPriorita, string descrizione, string stile) =>
            exec("insert into anagpriorita (idxpriorita, descrizione, stile) values (@p0, @p1, @p2)", idxPriorita, descrizione, stile);
        /// <summary>
        /// idxPriorita can change the key itself; Original_idxPriorita selects the row to rewrite.
        /// </summary>
        public int Update(int idxPriorita, string descrizione, string stile, int Original_idxPriorita) =>
            exec("update anagpriorita set idxpriorita = @p0, descrizione = @p1, stile = @p2 where idxpriorita = @p3", idxPriorita, descrizione, stile, Original_idxPriorita);
    }

    public class AnagTipoGuastoTableAdapter : TableAdapterBase {
        public AnagTipoGuastoDataTable GetData() => fill<AnagTipoGuastoDataTable>("select idxtipo, descrizione from anagtipoguasto order by idxtipo");
        /// <summary>
        /// The database assigns idxTipo; Update below rewrites only the description.
        /// </summary>
        public int Insert(string descrizione) => exec("insert into anagtipoguasto (descrizione) values (@p0)", descrizione);
        public int Update(string descrizione, int Original_idxTipo) =>
            exec("update anagtipoguasto set descrizione = @p0 where idxtipo = @p1", descrizione, Original_idxTipo);
    }

    public class AnagAmbitoGuastoTableAdapter : TableAdapterBase {
        public AnagAmbitoGuastoDataTable GetData() => fill<AnagAmbitoGuastoDataTable>("select idxambito, descrizione from anagambitoguasto order by idxambito");
        /// <summary>
        /// Same pattern as the fault-type adapter: generated key, and an update that changes only
        /// the description.
        /// </summary>
        public int Insert(string descrizione) => exec("insert into anagambitoguasto (descrizione) values (@p0)", descrizione);
        public int Update(string descrizione, int Original_idxAmbito) =>
            exec("update anagambitoguasto set descrizione = @p0 where idxambito = @p1", descrizione, Original_idxAmbito);
    }

    public class AnagrOperMtzTableAdapter : TableAdapterBase {
        /// <summary>
        /// Ordered by surname, then first name; matricola is the string key.
        /// </summary>
        public AnagrOperMtzDataTable GetData() => fill<AnagrOperMtzDataTable>("select matricola, cognome, nome from anagropermtz order by cognome, nome");
        /// <summary>
        /// An existing matricola is left unchanged, and the call returns 0.
        /// </summary>
        public int Insert(string matricola, string cognome, string nome) =>
            exec("insert into anagropermtz (matricola, cognome, nome) values (@p0, @p1, @p2) on conflict (matricola) do nothing", matricola, cognome, nome);
        /// <summary>
        /// Can rename the key itself; Original_matricola selects the row.
        /// </summary>
        public int Update(string matricola, string cognome, string nome, string Original_matricola) =>
            exec("update anagropermtz set matricola = @p0, cognome = @p1, nome = @p2 where matricola = @p3", matricola, cognome, nome, Original_matricola);
    }

    public class AnagCausaliTableAdapter : TableAdapterBase {
        const string sel = "select idxcausale, idxfammacc, descrizione, attivo from anagcausali";
        public AnagCausaliDataTable GetData() => fill<AnagCausaliDataTable>(sel + " order by descrizione");
        /// <summary>
        /// Causes of one machine family, ordered by description.
        /// </summary>
        public AnagCausaliDataTable getByFam(int idxFamMacc) => fill<AnagCausaliDataTable>(sel + " where idxfammacc = @p0 order by descrizione", idxFamMacc);
        public int Insert(int idxFamMacc, string descrizione, bool attivo) =>
            exec("insert into anagcausali (idxfammacc, descrizione, attivo) values (@p0, @p1, @p2)", idxFamMacc, descrizione, attivo);
        public int Update(int idxFamMacc, string descrizione, bool attivo, int Original_idxCausale) =>
            exec("update anagcausali set idxfammacc = @p0, descrizione = @p1, attivo = @p2 where idxcausale = @p3", idxFamMacc, descrizione, attivo, Original_idxCausale);
        public int Delete(int Original_idxCausale) => exec("delete from anagcausali where idxcausale = @p0", Original_idxCausale);
    }

    public class CalFFTableAdapter : TableAdapterBase {
        /// <summary>
        /// Newest days first.
        /// </summary>
        public CalFFDataTable GetData() => fill<CalFFDataTable>("select data, descrizione from calff order by data desc");
        // un giorno già presente prende la nuova descrizione
        public int Insert(DateTime data, string descrizione) =>
            exec("insert into calff (data, descrizione) values (@p0::date, @p1) on conflict (data) do update set descrizione = excluded.descrizione", data, descrizione ?? "");
        /// <summary>
        /// The ::date cast drops the time of day from the argument, so a DateTime that includes a
        /// time still matches the stored day.
        /// </summary>
        public int Delete(DateTime Original_data) => exec("delete from calff where data = @p0::date", Original_data);
    }

    public class AnagTipoRisorsaTableAdapter : TableAdapterBase {
        public AnagTipoRisorsaDataTable GetData() =>
            fill<AnagTipoRisorsaDataTable>("select idxtiporisorsa, codtiporisorsa, um, descrizione, valuta from anagtiporisorsa order by codtiporisorsa");
        /// <summary>
        /// Alias of Insert with the same arguments and result.
        /// </summary>
        public int insertQuery(string codTipoRisorsa, string um, string descrizione, string valuta) => Insert(codTipoRisorsa, um, descrizione, valuta);
        public int Insert(string codTipoRisorsa, string um, string descrizione, string valuta) =>
            exec("insert into anagtiporisorsa (codtiporisorsa, um, descrizione, valuta) values (@p0, @p1, @p2, @p3)", codTipoRisorsa, um, descrizione, valuta);
        public int Update(string codTipoRisorsa, string um, string descrizione, string valuta, int Original_idxTipoRisorsa) =>
            exec("update anagtiporisorsa set codtiporisorsa = @p0, um = @p1, descrizione = @p2, valuta = @p3 where idxtiporisorsa = @p4",
                codTipoRisorsa, um, descrizione, valuta, Original_idxTipoRisorsa);
    }

    /// <summary>
    /// Filtri di analisi per utente (una riga per utente e valore scelto).
    /// </summary>
    public abstract class FiltroUtenteTableAdapter : TableAdapterBase {
        /// <summary>
        /// Table and column names are fixed by each subclass and spliced into the SQL text; the
        /// user name and value are always bound as parameters.
        /// </summary>
        private readonly string _tabella, _colonna;

        protected FiltroUtenteTableAdapter(string tabella, string colonna) {
            _tabella = tabella;
            _colonna = colonna;
        }

        /// <summary>
        /// Removes every saved value of this filter for one user and returns how many rows were
        /// deleted.
        /// </summary>
        public int EmptyUserData(string userNameAD) => exec($"delete from {_tabella} where usernamead = @p0", userNameAD);

        /// <summary>
        /// Adds one value for the user. A row that conflicts with an existing one is skipped and
        /// returns 0.
        /// </summary>
        public int Insert(string userNameAD, int idx) =>
            exec($"insert into {_tabella} (usernamead, {_colonna}) values (@p0, @p1) on conflict do nothing", userNameAD, idx);
    }

    /// <summary>
    /// Saved state filter, read as filtsta by the request queries in v_intervExpTableAdapter.
    /// </summary>
    public class FiltStaTableAdapter : FiltroUtenteTableAdapter {
        public FiltStaTableAdapter() : base("filtsta", "idxstato") { }
    }

    /// <summary>
    /// Saved plant filter, read as filtimp by getByUtente and getReport.
    /// </summary>
    public class FiltImpTableAdapter : FiltroUtenteTableAdapter {
        public FiltImpTableAdapter() : base("filtimp", "idximpianto") { }
    }

    /// <summary>
    /// Saved machine filter, read as filtmac by the same queries and by
    /// MacchineTableAdapter.getByUtente.
    /// </summary>
    public class FiltMacTableAdapter : FiltroUtenteTableAdapter {
        public FiltMacTableAdapter() : base("filtmac", "idxmacchina") { }
    }

    #endregion

    #region manutenzione programmata

    public class AnagFrequenzeTableAdapter : TableAdapterBase {
        /// <summary>
        /// Shortest periods first: ordered by months, then days.
        /// </summary>
        public AnagFrequenzeDataTable GetData() =>
            fill<AnagFrequenzeDataTable>("select codfrequenza, descrizione, numgiorni, nummesi from anagfrequenze order by nummesi, numgiorni");
    }

    public class MtzProgrammataTableAdapter : TableAdapterBase {
        /// <summary>
        /// Selects directly from the schedule table; ultimaScadenza is read here but never written
        /// by this adapter.
        /// </summary>
        const string sel = "select idxintpro, idxmacchina, inizio, codfrequenza, cadenza, descrizione, idxpriorita, isfermo, idxtipo, ultimascadenza from mtzprogrammata";

        /// <summary>
        /// Returns zero or one row for the key.
        /// </summary>
        public MtzProgrammataDataTable getByKey(int idxIntPro) => fill<MtzProgrammataDataTable>(sel + " where idxintpro = @p0", idxIntPro);

        /// <summary>
        /// The key is assigned by the database and ultimaScadenza is left out; inizio is cast to
        /// date, which drops its time.
        /// </summary>
        public int insertQuery(int idxMacchina, DateTime inizio, string codFrequenza, int cadenza, string descrizione, int idxPriorita, bool isFermo, int idxTipo) =>
            exec("insert into mtzprogrammata (idxmacchina, inizio, codfrequenza, cadenza, descrizione, idxpriorita, isfermo, idxtipo) values (@p0, @p1::date, @p2, @p3, @p4, @p5, @p6, @p7)",
                idxMacchina, inizio, codFrequenza, cadenza, descrizione, idxPriorita, isFermo, idxTipo);

        public int updateQuery(int idxIntPro, DateTime inizio, string codFrequenza, int cadenza, string descrizione, int idxPriorita, bool isFermo, int idxTipo) =>
            exec("update mtzprogrammata set inizio = @p1::date, codfrequenza = @p2, cadenza = @p3, descrizione = @p4, idxpriorita = @p5, isfermo = @p6, idxtipo = @p7 where idxintpro = @p0",
                idxIntPro, inizio, codFrequenza, cadenza, descrizione, idxPriorita, isFermo, idxTipo);

        /// <summary>
        /// Accoda le manutenzioni programmate scadute come richieste (ambito 7); restituisce quante ne ha create.
        /// </summary>
        public int sp_accodaMtzPro() => scalarInt("select sp_accodamtzpro()") ?? 0;
    }

    public class v_mtzProgExpTableAdapter : TableAdapterBase {
        /// <summary>
        /// Ordered by next due date, then machine code.
        /// </summary>
        public v_mtzProgExpDataTable GetData() => fill<v_mtzProgExpDataTable>("select * from v_mtzprogexp order by prossimascadenza, codmacchina");
        /// <summary>
        /// Deletes from the base table mtzprogrammata rather than the view that GetData reads; the
        /// key is the same in both.
        /// </summary>
        public int Delete(int Original_idxIntPro) => exec("delete from mtzprogrammata where idxintpro = @p0", Original_idxIntPro);
    }

    public class v_mtzProPendingTableAdapter : TableAdapterBase {
        /// <summary>
        /// Read-only list, ordered by due date, then machine code.
        /// </summary>
        public v_mtzProPendingDataTable GetData() => fill<v_mtzProPendingDataTable>("select * from v_mtzpropending order by datascadenza, codmacchina");
    }

    #endregion

    #region richieste di manutenzione

    public class InterventiMtzTableAdapter : TableAdapterBase {
        /// <summary>
        /// Raw request columns only; descriptive columns come from v_intervExp.
        /// </summary>
        const string sel = "select r.numintmtz, r.idxmacchina, r.idxstato, r.idxpriorita, r.idxtipo, r.idxambito, r.idxcausale, r.descrizione, r.richiedente, r.datarichiesta, r.isfermo, r.fermadalle, r.matroperatore, r.datapresaincarico, r.iniziolavori, r.finelavori, r.lavoroeseguito, r.idxintpro, r.datascadenza from interventimtz r";

        /// <summary>
        /// Returns zero or one row.
        /// </summary>
        public InterventiMtzDataTable getByIdx(int numIntMtz) => fill<InterventiMtzDataTable>(sel + " where r.numintmtz = @p0", numIntMtz);
        public InterventiMtzDataTable getByIdxMacchina(int idxMacchina) => fill<InterventiMtzDataTable>(sel + " where r.idxmacchina = @p0 order by r.numintmtz desc", idxMacchina);
        /// <summary>
        /// Joins machines to filter by plant. Only the r columns are selected, so the table shape
        /// stays the same.
        /// </summary>
        public InterventiMtzDataTable getByIdxImpianto(int idxImpianto) =>
            fill<InterventiMtzDataTable>(sel + " join macchine m on m.idxmacchina = r.idxmacchina where m.idximpianto = @p0 order by r.numintmtz desc", idxImpianto);
        /// <summary>
        /// Requests that use one cause, newest number first.
        /// </summary>
        public InterventiMtzDataTable getByIdxCausale(int idxCausale) => fill<InterventiMtzDataTable>(sel + " where r.idxcausale = @p0 order by r.numintmtz desc", idxCausale);

        /// <summary>
        /// Inserisce una richiesta e restituisce il suo numero (numIntMtz).
        /// </summary>
        public int Insert(int idxMacchina, int idxStato, int idxPriorita, int idxTipo, int idxAmbito, int? idxCausale, string descrizione, string richiedente,
                          DateTime dataRichiesta, bool isFermo, DateTime? fermaDalle, string matrOperatore, DateTime? inizioLavori, DateTime? fineLavori, string lavoroEseguito) =>
            (int)scalarInt("insert into interventimtz (idxmacchina, idxstato, idxpriorita, idxtipo, idxambito, idxcausale, descrizione, richiedente, datarichiesta, isfermo, fermadalle, matroperatore, iniziolavori, finelavori, lavoroeseguito) " +
                           "values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14) returning numintmtz",
                idxMacchina, idxStato, idxPriorita, idxTipo, idxAmbito, idxCausale, descrizione, richiedente ?? "", dataRichiesta, isFermo, fermaDalle,
                nullSeVuoto(matrOperatore), inizioLavori, fineLavori, lavoroEseguito);

        /// <summary>
        /// Applies the same conversions as Insert: a null richiedente is stored as '', a blank
        /// matrOperatore as NULL, and a null idxCausale or date as NULL. Returns rows affected,
        /// which is 0 for an unknown number.
        /// </summary>
        public int Update(int idxMacchina, int idxStato, int idxPriorita, int idxTipo, int idxAmbito, int? idxCausale, string descrizione, string richiedente,
                          DateTime dataRichiesta, bool isFermo, DateTime? fermaDalle, string matrOperatore, DateTime? inizioLavori, DateTime? fineLavori, string lavoroEseguito, int Original_numIntMtz) =>
            exec("update interventimtz set idxmacchina = @p0, idxstato = @p1, idxpriorita = @p2, idxtipo = @p3, idxambito = @p4, idxcausale = @p5, descrizione = @p6, richiedente = @p7, " +
                 "datarichiesta = @p8, isfermo = @p9, fermadalle = @p10, matroperatore = @p11, iniziolavori = @p12, finelavori = @p13, lavoroeseguito = @p14 where numintmtz = @p15",
                idxMacchina, idxStato, idxPriorita, idxTipo, idxAmbito, idxCausale, descrizione, richiedente ?? "", dataRichiesta, isFermo, fermaDalle,
                nullSeVuoto(matrOperatore), inizioLavori, fineLavori, lavoroEseguito, Original_numIntMtz);

        /// <summary>
        /// Dettaglio di una richiesta con le sue descrizioni (riga di v_intervExp), per i moduli di dettaglio.
        /// </summary>
        public v_intervExpDataTable getDettaglio(int numIntMtz) => new v_intervExpTableAdapter().getByIdx(numIntMtz);

        /// <summary>
        /// Compilazione dell'intervento: stato, operatore, causale, lavoro eseguito, inizio e fine lavori.
        /// </summary>
        public int updateCompila(int idxStato, string matrOperatore, int? idxCausale, string lavoroEseguito, DateTime? inizioLavori, DateTime? fineLavori, int Original_numIntMtz) =>
            exec("update interventimtz set idxstato = @p0, matroperatore = @p1, idxcausale = @p2, lavoroeseguito = @p3, iniziolavori = @p4, finelavori = @p5 where numintmtz = @p6",
                idxStato, nullSeVuoto(matrOperatore), idxCausale, lavoroEseguito, inizioLavori, fineLavori, Original_numIntMtz);

        /// <summary>
        /// Presa in carico: la richiesta aperta (stato 1) passa allo stato 2. In retval le righe
        /// cambiate (1 fatto, 0 richiesta non aperta o inesistente), che è anche il valore restituito.
        /// </summary>
        public int sp_setPresaInCarico(int numIntMtz, ref int? retval) {
            // retval becomes null when the function returns SQL NULL or no row.
            retval = scalarInt("select sp_setpresaincarico(@p0)", numIntMtz);
            // The return value equals retval, except that null becomes 0.
            return retval ?? 0;
        }
    }

    public class v_intervExpTableAdapter : TableAdapterBase {
        /// <summary>
        /// Read-only view adapter; every method returns full v_intervExp rows.
        /// </summary>
        const string sel = "select * from v_intervexp v";

        /// <summary>
        /// Returns zero or one row; InterventiMtzTableAdapter.getDettaglio calls this.
        /// </summary>
        public v_intervExpDataTable getByIdx(int numIntMtz) => fill<v_intervExpDataTable>(sel + " where v.numintmtz = @p0", numIntMtz);

        /// <summary>
        /// Richieste del periodo [inizio, fine) che contengono il testo cercato (numero, descrizione, richiedente,
        /// impianto, macchina); con testo vuoto tutte quelle del periodo.
        /// </summary>
        public v_intervExpDataTable getByPeriodoRicerca(DateTime inizio, DateTime fine, string valoreCercato) =>
            fill<v_intervExpDataTable>(sel + " where v.datarichiesta >= @p0 and v.datarichiesta < @p1 and concat_ws(' ', v.numintmtz, v.descrizione, v.richiedente, " +
                "v.codimpianto, v.descrimpianto, v.codmacchina, v.nomemacchina) ilike '%' || @p2 || '%' order by v.numintmtz desc", inizio, fine, valoreCercato ?? "");

        /// <summary>
        /// Richieste del periodo [inizio, fine) che passano i filtri salvati dall'utente (stati,
        /// impianti, macchine); solo macchine ferme se onlyMacchFerm; senza manutenzione
        /// programmata se mtzPrev è falso.
        /// </summary>
        public v_intervExpDataTable getReport(string userNameAD, DateTime inizio, DateTime fine, bool onlyMacchFerm, bool mtzPrev) =>
            fill<v_intervExpDataTable>(sel + " where v.datarichiesta >= @p1 and v.datarichiesta < @p2" +
                " and v.idxstato in (select idxstato from filtsta where usernamead = @p0)" +
                " and v.idximpianto in (select idximpianto from filtimp where usernamead = @p0)" +
                " and v.idxmacchina in (select idxmacchina from filtmac where usernamead = @p0)" +
                " and (not @p3 or v.isfermo) and (@p4 or v.idxintpro is null)" +
                " order by v.datarichiesta", userNameAD, inizio, fine, onlyMacchFerm, mtzPrev);

        /// <summary>
        /// Richieste di ogni periodo che passano i filtri salvati dall'utente (stati, impianti, macchine).
        /// </summary>
        public v_intervExpDataTable getByUtente(string userNameAD) =>
            fill<v_intervExpDataTable>(sel + " where v.idxstato in (select idxstato from filtsta where usernamead = @p0)" +
                " and v.idximpianto in (select idximpianto from filtimp where usernamead = @p0)" +
                " and v.idxmacchina in (select idxmacchina from filtmac where usernamead = @p0)" +
                " order by v.numintmtz desc", userNameAD);
    }

    public class v_allDataTableAdapter : TableAdapterBase {
        /// <summary>
        /// The whole export view, ordered by request number, with no filter.
        /// </summary>
        public v_allDataDataTable GetData() => fill<v_allDataDataTable>("select * from v_alldata order by numintmtz");
    }

    #endregion

    #region tag, articoli, magazzino

    public class AnagTagsTableAdapter : TableAdapterBase {
        const string sel = "select tagcode, tagclass, descrizione, tagcodeorig from anagtags";

        /// <summary>
        /// All tags, ordered by code.
        /// </summary>
        public AnagTagsDataTable GetData() => fill<AnagTagsDataTable>(sel + " order by tagcode");
        /// <summary>
        /// Returns zero or one row.
        /// </summary>
        public AnagTagsDataTable getByKey(string tagCode) => fill<AnagTagsDataTable>(sel + " where tagcode = @p0", tagCode);

        /// <summary>
        /// A null class or description is stored as ''. An existing tagCode is left unchanged, and
        /// the call returns 0.
        /// </summary>
        public int Insert(string tagCode, string tagClass, string descrizione) =>
            exec("insert into anagtags (tagcode, tagclass, descrizione) values (@p0, @p1, @p2) on conflict (tagcode) do nothing", tagCode, tagClass ?? "", descrizione ?? "");
        /// <summary>
        /// Can rename the tag code itself; a blank tagCodeOrig is stored as NULL.
        /// </summary>
        public int Update(string tagCode, string tagClass, string descrizione, string tagCodeOrig, string Original_tagCode) =>
            exec("update anagtags set tagcode = @p0, tagclass = @p1, descrizione = @p2, tagcodeorig = @p3 where tagcode = @p4",
                tagCode, tagClass ?? "", descrizione ?? "", nullSeVuoto(tagCodeOrig), Original_tagCode);
        public int Delete(string Original_tagCode) => exec("delete from anagtags where tagcode = @p0", Original_tagCode);
    }

    public class Tag2ItemTableAdapter : TableAdapterBase {
        /// <summary>
        /// Inner joins, so links whose item or tag is absent from its registry are left out.
        /// </summary>
        const string sel = "select l.idxitem, l.tagcode, i.coditem, i.descrizione as descritem, t.descrizione as descrtag from tag2item l join anagitems i on i.idxitem = l.idxitem join anagtags t on t.tagcode = l.tagcode";

        public Tag2ItemDataTable getByTag(string tagCode) => fill<Tag2ItemDataTable>(sel + " where l.tagcode = @p0 order by i.coditem", tagCode);
        /// <summary>
        /// A link that already exists is skipped, and the call returns 0.
        /// </summary>
        public int Insert(int idxItem, string tagCode) =>
            exec("insert into tag2item (idxitem, tagcode) values (@p0, @p1) on conflict do nothing", idxItem, tagCode);
    }

    public class Tag2MaccTableAdapter : TableAdapterBase {
        const string sel = "select l.tagcode, l.idxmacchina, m.codmacchina, m.nomemacchina, t.descrizione as descrtag from tag2macc l join macchine m on m.idxmacchina = l.idxmacchina join anagtags t on t.tagcode = l.tagcode";

        public Tag2MaccDataTable getByTag(string tagCode) => fill<Tag2MaccDataTable>(sel + " where l.tagcode = @p0 order by m.codmacchina", tagCode);
        /// <summary>
        /// A link that already exists is skipped, and the call returns 0.
        /// </summary>
        public int Insert(string tagCode, int idxMacchina) =>
            exec("insert into tag2macc (tagcode, idxmacchina) values (@p0, @p1) on conflict do nothing", tagCode, idxMacchina);
    }

    public class AnagItemsTableAdapter : TableAdapterBase {
        const string sel = "select i.idxitem, i.coditem, i.descrizione, i.um from anagitems i";

        /// <summary>
        /// All items, ordered by code.
        /// </summary>
        public AnagItemsDataTable GetData() => fill<AnagItemsDataTable>(sel + " order by i.coditem");

        /// <summary>
        /// Articoli assegnati alla macchina: quelli con almeno un tag in comune con essa.
        /// </summary>
        public AnagItemsDataTable getByIdxMacc(int idxMacchina) =>
            fill<AnagItemsDataTable>(sel + " where exists (select 1 from tag2item ti join tag2macc tm on tm.tagcode = ti.tagcode where ti.idxitem = i.idxitem and tm.idxmacchina = @p0) order by i.coditem", idxMacchina);
    }

    public class MovMagTableAdapter : TableAdapterBase {
        const string sel = "select g.idxmovmag, g.idxitem, g.numintmtz, g.qty, g.datamov, i.coditem, i.descrizione as descritem, i.um from movmag g join anagitems i on i.idxitem = g.idxitem";

        /// <summary>
        /// Movements of one request, oldest first.
        /// </summary>
        public MovMagDataTable getByNumIntMtz(int numIntMtz) => fill<MovMagDataTable>(sel + " where g.numintmtz = @p0 order by g.datamov", numIntMtz);
        /// <summary>
        /// dataMov is not passed, so its value is left to the database.
        /// </summary>
        public int insertQuery(int idxItem, int numIntMtz, decimal qty) =>
            exec("insert into movmag (idxitem, numintmtz, qty) values (@p0, @p1, @p2)", idxItem, numIntMtz, qty);
        /// <summary>
        /// Only the quantity of a movement can change.
        /// </summary>
        public int Update(decimal qty, int Original_idxMovMag) => exec("update movmag set qty = @p0 where idxmovmag = @p1", qty, Original_idxMovMag);
        /// <summary>
        /// Removes one movement by key and returns 1, or 0 if the key does not exist.
        /// </summary>
        public int Delete(int Original_idxMovMag) => exec("delete from movmag where idxmovmag = @p0", Original_idxMovMag);
    }

    #endregion
}
