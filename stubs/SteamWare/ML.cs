// Stand-in for the maker's library SteamWare: memLayer.ML, session values, settings from
// Web.config and the registered application cache.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Caching;

namespace SteamWare.memLayer {
    public class ML {
        const string chiaveSurvUpd = "_valSess2SurvUpd";
        // fuori da una richiesta web (es. chiamate dirette alle classi) la sessione è questa tabella
        static readonly Hashtable sessFuori = Hashtable.Synchronized(new Hashtable());
        static readonly HashSet<string> chiaviCache = new HashSet<string>();

        #region sessione

        internal static object leggiSess(string chiave) {
            var sess = HttpContext.Current?.Session;
            return sess != null ? sess[chiave] : sessFuori[chiave];
        }

        internal static void scriviSess(string chiave, object valore) {
            var sess = HttpContext.Current?.Session;
            if (sess != null) {
                if (valore == null) sess.Remove(chiave); else sess[chiave] = valore;
            } else {
                if (valore == null) sessFuori.Remove(chiave); else sessFuori[chiave] = valore;
            }
        }

        /// valori di sessione da ripristinare dopo lo svuotamento della sessione (update completo)
        public static IDictionary<string, object> valSess2SurvUpd {
            get {
                var diz = leggiSess(chiaveSurvUpd) as IDictionary<string, object>;
                if (diz == null) {
                    diz = new Dictionary<string, object>();
                    scriviSess(chiaveSurvUpd, diz);
                }
                return diz;
            }
        }

        public static void setSessionVal(string chiave, object valore) {
            scriviSess(chiave, valore);
        }

        public static void setSessionVal(string chiave, object valore, bool survivesUpdate) {
            scriviSess(chiave, valore);
            if (survivesUpdate) valSess2SurvUpd[chiave] = valore;
            else valSess2SurvUpd.Remove(chiave);
        }

        public static void emptySessionVal(string chiave) {
            scriviSess(chiave, null);
            valSess2SurvUpd.Remove(chiave);
        }

        public static bool isInSessionObject(string chiave) {
            return leggiSess(chiave) != null;
        }

        public static string StringSessionObj(string chiave) {
            return Convert.ToString(leggiSess(chiave)) ?? "";
        }

        public static int IntSessionObj(string chiave) {
            int.TryParse(StringSessionObj(chiave), out int valore);
            return valore;
        }

        public static bool BoolSessionObj(string chiave) {
            bool.TryParse(StringSessionObj(chiave), out bool valore);
            return valore;
        }

        #endregion

        #region configurazione

        public static string confReadString(string chiave) {
            return ConfigurationManager.AppSettings[chiave]
                ?? ConfigurationManager.ConnectionStrings[chiave]?.ConnectionString
                ?? "";
        }

        public static string CRS(string chiave) {
            return confReadString(chiave);
        }

        public static int confReadInt(string chiave) {
            int.TryParse(confReadString(chiave), out int valore);
            return valore;
        }

        public static bool confReadBool(string chiave) {
            string val = confReadString(chiave).Trim();
            return val == "1" || (bool.TryParse(val, out bool valore) && valore);
        }

        public static bool CRB(string chiave) {
            return confReadBool(chiave);
        }

        #endregion

        #region cache registrata

        internal static object leggiCache(string chiave) {
            return HttpRuntime.Cache[chiave];
        }

        internal static void scriviCache(string chiave, object valore) {
            lock (chiaviCache) {
                HttpRuntime.Cache.Insert(chiave, valore, null, Cache.NoAbsoluteExpiration, TimeSpan.FromHours(1));
                chiaviCache.Add(chiave);
            }
        }

        /// rimuove dalla cache le chiavi registrate che iniziano per prefisso
        internal static void svuotaCache(string prefisso) {
            lock (chiaviCache) {
                foreach (string chiave in chiaviCache.Where(c => c.StartsWith(prefisso)).ToList()) {
                    HttpRuntime.Cache.Remove(chiave);
                    chiaviCache.Remove(chiave);
                }
            }
        }

        public static void flushRegisteredCache() {
            svuotaCache("");
        }

        #endregion
    }
}
