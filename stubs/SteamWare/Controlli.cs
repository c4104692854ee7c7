// Stand-in for the maker's library SteamWare: base class of pages (UserPage, keeps users without
// the page's right out), the module that sends unsigned users of every page to the login and records
// the pages visited (moduloAccesso), and user controls (UserControl, ApplicationUserControl).
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using SteamWare.memLayer;

namespace SteamWare {
    public class UserPage : Page {
        /// pagina corrente relativa alla radice del sito, es. "~/priorita.aspx", "~/GIM_site/AnagTags.aspx"
        internal static string paginaRelativa(Page pagina) {
            string vp = pagina.AppRelativeVirtualPath;
            if (string.IsNullOrEmpty(vp) || !vp.EndsWith(".aspx", StringComparison.OrdinalIgnoreCase)) {
                vp = pagina.Request.AppRelativeCurrentExecutionFilePath;
                if (!vp.EndsWith(".aspx", StringComparison.OrdinalIgnoreCase)) vp += ".aspx";
            }
            return "~/" + vp.TrimStart('~', '/');
        }

        // prima dell'Init dei controlli: chi non è entrato è già andato al login (moduloAccesso, sul PreInit);
        // chi è entrato senza autorizzazione, o senza il permesso della pagina, va alla pagina di non autorizzato
        protected override void OnPreInit(EventArgs e) {
            base.OnPreInit(e);
            user_std ut = user_std.UtSn;
            string pagina = paginaRelativa(this);
            if ((!ut.isAuth || ut.permessi.Select($"URL = '{pagina.Replace("'", "''")}'").Length == 0)
                && !Path.GetFileNameWithoutExtension(pagina).Equals("unauthorized", StringComparison.OrdinalIgnoreCase)) {
                Response.Redirect(ResolveUrl("~/unauthorized"), true);
            }
        }

        public string traduci(object lemma) {
            return user_std.UtSn.Traduci(Convert.ToString(lemma));
        }
    }

    /// Per ogni pagina, UserPage o semplice System.Web.UI.Page: chi non è entrato va al login, che poi lo
    /// rimanda alla pagina ricordata (non dalle pagine d'ingresso: login, login forzato, registrazione);
    /// prima del Load registra la pagina corrente e la precedente; raggiunta la pagina ricordata, la dimentica
    public class moduloAccesso : IHttpModule {
        static readonly string[] pagineIngresso = { "~/login.aspx", "~/forceUser.aspx", "~/autoEnroll.aspx" };

        public void Init(HttpApplication app) {
            app.PreRequestHandlerExecute += (s, e) => {
                if (!(app.Context.Handler is Page pagina)) return;
                pagina.PreInit += (o, a) => {
                    if (!user_std.UtSn.avviato && !pagineIngresso.Contains(UserPage.paginaRelativa(pagina), StringComparer.OrdinalIgnoreCase)) {
                        ML.setSessionVal("nextPage", pagina.Request.RawUrl);
                        pagina.Response.Redirect(pagina.ResolveUrl("~/login"), true);
                    }
                };
                pagina.PreLoad += (o, a) => {
                    string url = pagina.Request.RawUrl;
                    if (ML.StringSessionObj("nextPage") == url) ML.emptySessionVal("nextPage");
                    if (!pagina.IsPostBack && user_std.pagCorrente != url) {
                        user_std.pagPrecedente = user_std.pagCorrente;
                        user_std.pagCorrente = url;
                    }
                };
            };
        }

        public void Dispose() { }
    }

    /// Page_Load è collegato per nome (AutoEventWireup): gira una volta sola, anche quando la
    /// classe derivata lo ridefinisce con override e chiama base.Page_Load
    public class UserControl : System.Web.UI.UserControl {
        /// i controlli derivati scrivono "memLayer.ML.xxx" anche senza using del namespace
        protected class memLayer {
            public class ML : global::SteamWare.memLayer.ML { }
        }

        protected virtual void Page_Load(object sender, EventArgs e) {
            loadSessionData();
            aggiornaControlliDataGL();
            if (!Page.IsPostBack) traduciObj();
            bindControlli();
        }

        // passi del caricamento: la base non ha nulla da fare, le classi derivate li ridefiniscono
        protected virtual void loadSessionData() { }
        protected virtual void aggiornaControlliDataGL() { }
        protected virtual void traduciObj() { }
        protected virtual void bindControlli() { }

        public string traduci(object lemma) {
            return user_std.UtSn.Traduci(Convert.ToString(lemma));
        }

        /// scrittura permessa ai superutenti
        public bool isWritable() {
            return user_std.UtSn.userHasRight("GIM_SU");
        }

        /// un valore è visibile se c'è: non nullo, non vuoto (se booleano, il suo valore)
        protected bool isVisible(object cosa) {
            if (cosa is bool b) return b;
            return cosa != null && cosa != DBNull.Value && Convert.ToString(cosa).Trim() != "";
        }

        protected string _paginaCorrente => UserPage.paginaRelativa(Page);

        protected int _righeDataGridMed {
            get {
                int righe = ML.confReadInt("righeDataGridMed");
                return righe > 0 ? righe : 15;
            }
        }

        public tipoVistaMod vistaModulo {
            get { return ViewState["vistaModulo"] is tipoVistaMod v ? v : tipoVistaMod.StdGIM; }
            set { ViewState["vistaModulo"] = value; }
        }
    }

    public class ApplicationUserControl : UserControl {
    }
}
