// Stand-in for the maker's library SteamWare: enums, logger, analysis periods (intervalloDate,
// datario), selettori and dbUpdateManager (runs the numbered SQL scripts).
using System;
using System.Diagnostics;
using System.IO;
using System.Web;
using Npgsql;

namespace SteamWare {
    public enum tipoLog { Info, Security, DA_CONTROLLARE, errore, Er, ERRORI, BUG }
    public enum tipoVistaMod { StdGIM, Base, Edit, nonIntera, VistaRidotta }
    public enum loginMode { normal, forced }
    public enum tipoSelettore { CDC, Impianti, Macchine, Users, TeUsers }

    /// stato di un selettore: mod_selettore_ajax lo crea ma non ne usa membri (il tipo e il
    /// metodo di selezione li gestisce il controllo)
    public class selettori {
    }

    public class logger {
        static readonly object blocco = new object();
        public static logger lg { get; } = new logger();

        /// cartella radice del sito (la cartella corrente fuori da un'applicazione web)
        internal static string radice => HttpRuntime.AppDomainAppPath ?? Directory.GetCurrentDirectory();

        /// accoda una riga con ora e tipo in App_Data/log.txt
        public void scriviLog(string messaggio, tipoLog tipo) {
            string riga = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} [{tipo}] {messaggio}{Environment.NewLine}";
            try {
                lock (blocco) {
                    string cartella = Path.Combine(radice, "App_Data");
                    Directory.CreateDirectory(cartella);
                    File.AppendAllText(Path.Combine(cartella, "log.txt"), riga);
                }
            } catch (Exception exc) when (exc is IOException || exc is UnauthorizedAccessException) {
                // il log non deve fermare la pagina: la riga va almeno sulla traccia
                Trace.WriteLine(riga + exc.Message);
            }
        }
    }

    /// periodo con fine esclusa (fine = giorno dopo l'ultimo giorno del periodo)
    [Serializable]
    public class intervalloDate {
        public DateTime inizio { get; set; } = DateTime.Today;
        public DateTime fine { get; set; } = DateTime.Today.AddDays(1);

        public intervalloDate() { }

        public intervalloDate(DateTime inizio, DateTime fine) {
            this.inizio = inizio;
            this.fine = fine;
        }
    }

    /// periodi predefiniti di analisi
    public class datario {
        public intervalloDate giornata(DateTime giorno) {
            return new intervalloDate(giorno.Date, giorno.Date.AddDays(1));
        }

        /// gli ultimi n giorni, oggi compreso
        public intervalloDate ultimiGiorni(DateTime giorno, int n) {
            return new intervalloDate(giorno.Date.AddDays(1 - n), giorno.Date.AddDays(1));
        }

        /// settimana da lunedì a domenica
        public intervalloDate questaSett(DateTime giorno) {
            DateTime lunedi = giorno.Date.AddDays(-(((int)giorno.DayOfWeek + 6) % 7));
            return new intervalloDate(lunedi, lunedi.AddDays(7));
        }

        public intervalloDate questoMese(DateTime giorno) {
            return estremiMese(giorno);
        }

        public intervalloDate estremiMese(DateTime giorno) {
            DateTime primo = new DateTime(giorno.Year, giorno.Month, 1);
            return new intervalloDate(primo, primo.AddMonths(1));
        }

        public intervalloDate estremiAnno(DateTime giorno) {
            DateTime primo = new DateTime(giorno.Year, 1, 1);
            return new intervalloDate(primo, primo.AddYears(1));
        }
    }

    /// esegue gli script numerati <radice sito>/<cartella>/<formatoNome> su una connessione
    public class dbUpdateManager {
        protected string _connString;
        protected string _cartella;
        protected string _formatoNome;

        public dbUpdateManager(string connString, string cartella, string formatoNome) {
            _connString = connString;
            _cartella = cartella;
            _formatoNome = formatoNome;
        }

        /// esegue in ordine gli script da revDa a revA (compresi), fermandosi al primo errore;
        /// vero se sono stati eseguiti tutti
        public bool updateDbToRev(string prefisso, int revDa, int revA, int timeoutSec) {
            for (int n = revDa; n <= revA; n++) {
                string file = Path.Combine(logger.radice, _cartella, string.Format(_formatoNome, prefisso, n));
                try {
                    using (var conn = new NpgsqlConnection(_connString)) {
                        conn.Open();
                        using (var cmd = new NpgsqlCommand(File.ReadAllText(file), conn)) {
                            cmd.CommandTimeout = timeoutSec;
                            cmd.ExecuteNonQuery();
                        }
                    }
                    logger.lg.scriviLog($"Eseguito script {file}", tipoLog.Info);
                } catch (Exception exc) {
                    logger.lg.scriviLog($"Script {file} fallito: {exc.Message}", tipoLog.ERRORI);
                    return false;
                }
            }
            return true;
        }
    }
}
