// Stand-in for the maker's library SteamWare: user_std, the signed-in user of the session
// (sign-in, rights, permitted pages, site map, language and translations).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using SteamWare.DataLayer_GimDataTableAdapters;
using SteamWare.DataWrap;
using SteamWare.memLayer;

namespace SteamWare {
    public class user_std {
        const string chiaveSess = "_user_std";

        /// utente della sessione corrente (creato al primo accesso)
        public static user_std UtSn {
            get {
                var ut = ML.leggiSess(chiaveSess) as user_std;
                if (ut == null) {
                    ut = new user_std();
                    ML.scriviSess(chiaveSess, ut);
                }
                return ut;
            }
        }

        public static string pagCorrente {
            get { return ML.StringSessionObj("_pagCorrente"); }
            set { ML.setSessionVal("_pagCorrente", value); }
        }

        public static string pagPrecedente {
            get { return ML.StringSessionObj("_pagPrecedente"); }
            set { ML.setSessionVal("_pagPrecedente", value); }
        }

        protected string _dominio = "";
        protected string _cognome = "";
        protected string _nome = "";

        /// vero dopo startUpUtente (anche se l'utente non è autorizzato)
        internal bool avviato { get; private set; }
        public bool isAuth { get; private set; }
        public bool isForcedUser { get; set; }
        public string userNameAD { get; private set; } = "";
        public string lingua { get; set; } = "it";
        public string CognomeNome => $"{_cognome} {_nome}".Trim();
        public DataTable diritti { get; private set; } = tabellaDiritti();
        public DataLayer_AnagGen.PermessiDataTable permessi { get; private set; } = new DataLayer_AnagGen.PermessiDataTable();
        public string mappaSito { get; private set; } = "<mainMenu/>";

        static DataTable tabellaDiritti() {
            var dt = new DataTable("Diritti");
            foreach (string col in new[] { "USER_NAME", "CDC", "MODULO", "COD_FUNZIONE" }) dt.Columns.Add(col, typeof(string));
            return dt;
        }

        /// carica utente, diritti, pagine permesse e mappa del sito
        public void startUpUtente(string dominio, string username) {
            avviato = true;
            _dominio = dominio ?? "";
            userNameAD = username ?? "";
            _cognome = _nome = "";
            lingua = "it";
            var utenti = DW.taUtente.getByUtente(_dominio, userNameAD);
            if (utenti.Count > 0) {
                var r = utenti[0];
                userNameAD = r.USER_NAME;
                _cognome = r.COGNOME;
                _nome = r.NOME;
                if (r.LINGUA != "") lingua = r.LINGUA;
            }
            ML.setSessionVal("USER_NAME", userNameAD);
            ML.setSessionVal("DOMINIO", _dominio);
            diritti = taBase.riempi(tabellaDiritti(),
                "SELECT username AS user_name, cdc, modulo, cod_funzione FROM diritti WHERE lower(username) = lower(@p0)", userNameAD);
            isAuth = utenti.Count > 0 && diritti.Rows.Count > 0;
            ricaricaMappaSito();
        }

        /// rilegge le pagine permesse e ricostruisce la mappa del sito nella lingua corrente
        public void ricaricaMappaSito() {
            // pagine senza diritto richiesto: pubbliche; le altre solo con il diritto
            var funzioni = diritti.Rows.Cast<DataRow>().Select(r => Convert.ToString(r["COD_FUNZIONE"])).Distinct().ToArray();
            permessi = taBase.riempi(new DataLayer_AnagGen.PermessiDataTable(),
                "SELECT '~/' || url AS url, nome, descrizione, cod_funzione, gruppo, ordine, in_menu FROM pagine " +
                "WHERE coalesce(cod_funzione, '') = '' OR cod_funzione = ANY(@p0) ORDER BY ordine, url", (object)funzioni);

            var doc = new XmlDocument();
            XmlElement radice = doc.CreateElement("mainMenu");
            doc.AppendChild(radice);
            var gruppi = new Dictionary<string, XmlElement>();
            foreach (var p in permessi.Where(p => p.IN_MENU)) {
                XmlElement padre = radice;
                if (p.GRUPPO != "") {
                    if (!gruppi.TryGetValue(p.GRUPPO, out padre)) {
                        padre = nodoMenu(doc, radice, Traduci(p.GRUPPO), "", "");
                        gruppi[p.GRUPPO] = padre;
                    }
                }
                nodoMenu(doc, padre, Traduci(p.NOME), p.URL, Traduci(p.DESCRIZIONE));
            }
            mappaSito = doc.OuterXml;
        }

        static XmlElement nodoMenu(XmlDocument doc, XmlElement padre, string testo, string url, string descr) {
            XmlElement nodo = doc.CreateElement("menu");
            nodo.SetAttribute("text", testo);
            nodo.SetAttribute("url", url);
            nodo.SetAttribute("tooltip", descr);
            padre.AppendChild(nodo);
            return nodo;
        }

        public bool userHasRight(string codFunzione) {
            return diritti.Rows.Cast<DataRow>().Any(r => Convert.ToString(r["COD_FUNZIONE"]) == codFunzione);
        }

        /// traduzione nella lingua dell'utente; il lemma stesso se manca
        public string Traduci(string lemma) {
            return traduciIn(lemma, lingua);
        }

        public string TraduciEn(string lemma) {
            return traduciIn(lemma, "en");
        }

        static string traduciIn(string lemma, string lingua) {
            if (string.IsNullOrEmpty(lemma)) return lemma ?? "";
            return DW.vocabolario(lingua).TryGetValue(lemma, out string trad) ? trad : lemma;
        }

        public bool creaUtente(string dominio, string username, string cognome, string nome, string cdc, string email, string matricola, string sigla) {
            int n = taBase.esegui("INSERT INTO utente (dominio, username, cognome, nome, cdc, email, matricola, sigla, lingua) " +
                "SELECT @p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, 'it' WHERE NOT EXISTS (SELECT 1 FROM utente WHERE lower(username) = lower(@p1))",
                dominio, username, cognome, nome, cdc, email, matricola, sigla);
            return n == 1;
        }

        /// assegna il diritto a un utente esistente; vero se ora l'utente ha il diritto
        public bool assegnaDirittoUtente(string username, string cdc, string modulo, string funzione) {
            taBase.esegui("INSERT INTO diritti (username, cdc, modulo, cod_funzione) SELECT u.username, @p1, @p2, @p3 FROM utente u " +
                "WHERE lower(u.username) = lower(@p0) ON CONFLICT (username, cdc, modulo, cod_funzione) DO NOTHING", username, cdc, modulo, funzione);
            bool ok = Convert.ToInt32(taBase.scalare("SELECT count(*) FROM diritti WHERE lower(username) = lower(@p0) AND cdc = @p1 AND modulo = @p2 AND cod_funzione = @p3",
                username, cdc, modulo, funzione)) > 0;
            aggiornaSeCorrente(username);
            return ok;
        }

        /// toglie il diritto; vero se è stato tolto
        public bool rimuoviDirittoUtente(string username, string cdc, string modulo, string funzione) {
            int n = taBase.esegui("DELETE FROM diritti WHERE lower(username) = lower(@p0) AND cdc = @p1 AND modulo = @p2 AND cod_funzione = @p3",
                username, cdc, modulo, funzione);
            aggiornaSeCorrente(username);
            return n > 0;
        }

        // se i diritti cambiati sono dell'utente di sessione, li ricarica (lingua e modo forzato restano)
        void aggiornaSeCorrente(string username) {
            if (avviato && string.Equals(username, userNameAD, StringComparison.OrdinalIgnoreCase)) {
                string lingSalvata = lingua;
                startUpUtente(_dominio, userNameAD);
                lingua = lingSalvata;
                ricaricaMappaSito();
            }
        }
    }
}
