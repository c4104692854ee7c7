// Stand-in for the maker's library SteamWare: typed tables of users and pages (DataLayer_AnagGen),
// their adapters and those of languages and vocabulary on PostgreSQL (Npgsql), DataWrap.DW (vocabulary).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using Npgsql;
using SteamWare.DataLayer_GimDataTableAdapters;
using SteamWare.memLayer;

namespace SteamWare {
    public class DataLayer_AnagGen : DataSet {
        /// tabella tipizzata: colonne dichiarate, righe del tipo TRiga, enumerabile con foreach
        public abstract class tabella<TRiga> : DataTable, IEnumerable<TRiga> where TRiga : DataRow {
            protected tabella(string nome, params string[] colonne) : base(nome) {
                foreach (string col in colonne) {
                    Columns.Add(col, col == "ORDINE" ? typeof(int) : col == "IN_MENU" ? typeof(bool) : typeof(string));
                }
            }
            public TRiga this[int i] => (TRiga)Rows[i];
            public int Count => Rows.Count;
            public IEnumerator<TRiga> GetEnumerator() => Rows.Cast<TRiga>().GetEnumerator();
            IEnumerator IEnumerable.GetEnumerator() => Rows.GetEnumerator();
            protected override Type GetRowType() => typeof(TRiga);
        }

        public abstract class riga : DataRow {
            protected riga(DataRowBuilder rb) : base(rb) { }
            protected string testo(string col) => IsNull(col) ? "" : Convert.ToString(this[col]);
        }

        public class PermessiDataTable : tabella<PermessiRow> {
            public PermessiDataTable() : base("Permessi", "URL", "NOME", "DESCRIZIONE", "COD_FUNZIONE", "GRUPPO", "ORDINE", "IN_MENU") { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder rb) => new PermessiRow(rb);
        }

        public class PermessiRow : riga {
            internal PermessiRow(DataRowBuilder rb) : base(rb) { }
            public string URL => testo("URL");
            public string NOME => testo("NOME");
            public string DESCRIZIONE => testo("DESCRIZIONE");
            public string GRUPPO => testo("GRUPPO");
            public bool IN_MENU => !IsNull("IN_MENU") && (bool)this["IN_MENU"];
        }

        public class UTENTEDataTable : tabella<UTENTERow> {
            public UTENTEDataTable() : base("UTENTE", "DOMINIO", "USER_NAME", "COGNOME", "NOME", "CDC", "EMAIL", "MATRICOLA", "SIGLA", "LINGUA") { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder rb) => new UTENTERow(rb);
        }

        public class UTENTERow : riga {
            internal UTENTERow(DataRowBuilder rb) : base(rb) { }
            public string USER_NAME => testo("USER_NAME");
            public string COGNOME => testo("COGNOME");
            public string NOME => testo("NOME");
            public string MATRICOLA => testo("MATRICOLA");
            public string LINGUA => testo("LINGUA");
        }
    }
}

namespace SteamWare.DataLayer_GimDataTableAdapters {
    /// accesso al DB dell'applicazione (connessione AppConnectionString), parametri @p0, @p1...
    public class taBase {
        internal static NpgsqlCommand comando(NpgsqlConnection conn, string sql, object[] args) {
            var cmd = new NpgsqlCommand(sql, conn);
            for (int i = 0; i < args.Length; i++) {
                cmd.Parameters.AddWithValue($"p{i}", args[i] ?? DBNull.Value);
            }
            return cmd;
        }

        internal static NpgsqlConnection connessione() {
            return new NpgsqlConnection(ConfigurationManager.ConnectionStrings["AppConnectionString"].ConnectionString);
        }

        internal static T riempi<T>(T tabella, string sql, params object[] args) where T : DataTable {
            using (var conn = connessione())
            using (var da = new NpgsqlDataAdapter(comando(conn, sql, args))) {
                da.Fill(tabella);
            }
            return tabella;
        }

        internal static int esegui(string sql, params object[] args) {
            using (var conn = connessione()) {
                conn.Open();
                using (var cmd = comando(conn, sql, args)) return cmd.ExecuteNonQuery();
            }
        }

        internal static object scalare(string sql, params object[] args) {
            using (var conn = connessione()) {
                conn.Open();
                using (var cmd = comando(conn, sql, args)) return cmd.ExecuteScalar();
            }
        }
    }

    public class UTENTETableAdapter : taBase {
        const string campi = "SELECT dominio, username AS user_name, cognome, nome, cdc, email, matricola, sigla, lingua FROM utente ";

        /// ricerca (senza distinzione maiuscole) su cognome, nome, "cognome nome" e "nome cognome"
        public DataLayer_AnagGen.UTENTEDataTable getByRicercaNomeCognome(string testo) {
            string modello = "%" + (testo ?? "").Trim().Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_") + "%";
            return riempi(new DataLayer_AnagGen.UTENTEDataTable(), campi +
                "WHERE cognome ILIKE @p0 OR nome ILIKE @p0 OR (cognome || ' ' || nome) ILIKE @p0 OR (nome || ' ' || cognome) ILIKE @p0 " +
                "ORDER BY cognome, nome", modello);
        }

        /// utenti senza il diritto di superutente
        public DataLayer_AnagGen.UTENTEDataTable getUtentiStd() {
            return riempi(new DataLayer_AnagGen.UTENTEDataTable(), campi +
                "WHERE NOT EXISTS (SELECT 1 FROM diritti d WHERE d.username = utente.username AND d.cod_funzione = 'GIM_SU') ORDER BY cognome, nome");
        }

        /// utenti con il diritto di superutente
        public DataLayer_AnagGen.UTENTEDataTable getSuperUtenti() {
            return riempi(new DataLayer_AnagGen.UTENTEDataTable(), campi +
                "WHERE EXISTS (SELECT 1 FROM diritti d WHERE d.username = utente.username AND d.cod_funzione = 'GIM_SU') ORDER BY cognome, nome");
        }

        /// utente per nome (senza distinzione maiuscole); il dominio conta solo se indicato
        internal DataLayer_AnagGen.UTENTEDataTable getByUtente(string dominio, string username) {
            return riempi(new DataLayer_AnagGen.UTENTEDataTable(), campi +
                "WHERE lower(username) = lower(@p1) AND (@p0 = '' OR lower(dominio) = lower(@p0))", dominio ?? "", username ?? "");
        }
    }

    public class LINGUETableAdapter : taBase {
        public DataTable GetData() {
            return riempi(new DataTable("LINGUE"), "SELECT cod_lingua, descrizione FROM lingue ORDER BY cod_lingua");
        }
    }

    public class VOCABOLARIOTableAdapter : taBase {
        const string campi = "SELECT lemma, lingua, traduzione FROM vocabolario ";

        /// lemmi nella lingua dell'utente, filtrati dal testo cercato su lemma o traduzione
        public DataTable getByRicerca(string valoreCercato) {
            return riempi(new DataTable("VOCABOLARIO"), campi + "WHERE lingua = @p0 AND (lemma ILIKE @p1 OR traduzione ILIKE @p1) ORDER BY lemma",
                user_std.UtSn.lingua, "%" + (valoreCercato ?? "").Trim() + "%");
        }

        /// traduzioni di un lemma in tutte le lingue
        public DataTable getByLemma(string lemma) {
            return riempi(new DataTable("VOCABOLARIO"), campi + "WHERE lemma = @p0 ORDER BY lingua", lemma ?? "");
        }

        public int Update(string traduzione, string Original_lemma, string Original_lingua) {
            return esegui("UPDATE vocabolario SET traduzione = @p0 WHERE lemma = @p1 AND lingua = @p2", traduzione ?? "", Original_lemma, Original_lingua);
        }
    }
}

namespace SteamWare.DataWrap {
    public class DW {
        const string prefVoc = "voc_";

        public static UTENTETableAdapter taUtente { get; } = new UTENTETableAdapter();

        /// svuota il vocabolario in cache: alla prossima traduzione viene riletto dal DB
        public static void resetVocabolario() {
            ML.svuotaCache(prefVoc);
        }

        /// inserisce il lemma in ogni lingua (traduzione = lemma); restituisce le righe inserite
        public static int creaNuovoLemmaVoc(string lemma) {
            return taBase.esegui("INSERT INTO vocabolario (lemma, lingua, traduzione) SELECT @p0, cod_lingua, @p0 FROM lingue " +
                "ON CONFLICT (lemma, lingua) DO NOTHING", lemma);
        }

        /// vocabolario di una lingua (lemma -> traduzione), tenuto nella cache registrata
        internal static Dictionary<string, string> vocabolario(string lingua) {
            string chiave = prefVoc + lingua;
            var voc = ML.leggiCache(chiave) as Dictionary<string, string>;
            if (voc == null) {
                voc = new Dictionary<string, string>();
                try {
                    DataTable dt = taBase.riempi(new DataTable(), "SELECT lemma, traduzione FROM vocabolario WHERE lingua = @p0", lingua);
                    foreach (DataRow r in dt.Rows) {
                        if (!r.IsNull("traduzione") && (string)r["traduzione"] != "") voc[(string)r["lemma"]] = (string)r["traduzione"];
                    }
                    ML.scriviCache(chiave, voc);
                } catch (Exception exc) {
                    logger.lg.scriviLog($"Vocabolario '{lingua}' non letto: {exc.Message}", tipoLog.errore);
                }
            }
            return voc;
        }
    }
}
