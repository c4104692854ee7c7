// Stand-in for the maker's library SteamWare: typed tables of users and pages (DataLayer_AnagGen),
// their adapters on PostgreSQL (Npgsql) and DataWrap.DW (vocabulary).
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
            public string COD_FUNZIONE => testo("COD_FUNZIONE");
            public string GRUPPO => testo("GRUPPO");
            public bool IN_MENU => !IsNull("IN_MENU") && (bool)this["IN_MENU"];
        }

        public class UTENTEDataTable : tabella<UTENTERow> {
            public UTENTEDataTable() : base("UTENTE", "DOMINIO", "USER_NAME", "COGNOME", "NOME", "CDC", "EMAIL", "MATRICOLA", "SIGLA", "LINGUA") { }
            protected override DataRow NewRowFromBuilder(DataRowBuilder rb) => new UTENTERow(rb);
        }

        public class UTENTERow : riga {
            internal UTENTERow(DataRowBuilder rb) : base(rb) { }
            public string DOMINIO => testo("DOMINIO");
            public string USER_NAME => testo("USER_NAME");
            public string COGNOME => testo("COGNOME");
            public string NOME => testo("NOME");
            public string CDC => testo("CDC");
            public string EMAIL => testo("EMAIL");
            public string MATRICOLA => testo("MATRICOLA");
            public string SIGLA => testo("SIGLA");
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

        /// utente per nome (senza distinzione maiuscole); il dominio conta solo se indicato
        internal DataLayer_AnagGen.UTENTEDataTable getByUtente(string dominio, string username) {
            return riempi(new DataLayer_AnagGen.UTENTEDataTable(), campi +
                "WHERE lower(username) = lower(@p1) AND (@p0 = '' OR lower(dominio) = lower(@p0))", dominio ?? "", username ?? "");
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
