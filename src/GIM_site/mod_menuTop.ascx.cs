    /*
     * Top bar with the title, a welcome message, the user name, a timer-driven clock, a help link
     * in the user's language, logout and a full data refresh. The refresh saves the user identity,
     * language, forced-user flag, a search value and the registered session values. It then
     * empties the session and cache, rebuilds the user session, restores the saved values and
     * redirects to the current page. It also runs on load whenever the session holds
     * "doUpdateNow". Events let the host toggle the side menu and reload the menu.
     */
    using System;
    using System.Web;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    using SteamWare;
    using SteamWare.memLayer;
    using static SteamWare.memLayer.ML;

    using SteamWare.DataWrap;
    using static SteamWare.DataWrap.DW;

    using static SteamWare.user_std;

    public class mod_menuTop : ApplicationUserControl {
        protected string _titleString;

        protected System.Web.UI.Timer Timer1;
        protected LinkButton btnLogOut;
        protected Label lblTitle;
        protected LinkButton btnUpdate;
        protected Label lblDateTime;
        protected HyperLink lnkHelp;
        protected Image imgHelp;
        protected LinkButton lnkShowHide;
        protected Label lblMessUtente;
        protected Label lblMessUtenteEn;
        protected LinkButton lblUser;

        //dichiarazione evento custom....
        public event EventHandler eh_toggleMenuSx;
        public event EventHandler eh_reqUpdateMenu;

        protected override void Page_Load(object sender, EventArgs e) {
            base.Page_Load(sender, e);
            // Logout is shown only for forced users; it abandons the session and returns to the
            // forced-user page.
            btnLogOut.Visible = UtSn.isForcedUser;
            lnkHelp.NavigateUrl = $"~/help/{UtSn.lingua}/index.html";

            if (ML.isInSessionObject("doUpdateNow")) {
                doFullDataUpdate();
                ML.emptySessionVal("doUpdateNow");
            }
        }

        // logout utente
        protected void btnLogOut_Click(object sender, EventArgs e) {
            Session.Abandon();
            Response.Redirect("~/forceUser.aspx");
        }

        // update dati
        protected void btnUpdate_Click(object sender, EventArgs e) {
            doFullDataUpdate();
        }
        
        private void doFullDataUpdate() {
            // salvo dati in sessione
            string tipoCdCSess = ML.StringSessionObj("valRicercaCdC");
            string lingSaved = UtSn.lingua;
            string userNameSaved = ML.StringSessionObj("USER_NAME");
            string userDomSaved = ML.StringSessionObj("DOMINIO");
            bool isForcedUserSaved = UtSn.isForcedUser;
            // non posso clonare dizionario. Tengo riferimento...
            var sessObjValueSaved = ML.valSess2SurvUpd;

            // svuoto tutta la sessione
            Session.RemoveAll();
            // svuoto cache applicativa
            ML.flushRegisteredCache();

            // reinizializzo la sessione utente e rilancio oggetti principali
            ML.setSessionVal("valRicercaCdC", tipoCdCSess);
            // startUpUtente runs first; the saved language and forced flag are then written over
            // whatever defaults it set.
            UtSn.startUpUtente(userDomSaved, userNameSaved);
            UtSn.lingua = lingSaved;
            UtSn.isForcedUser = isForcedUserSaved;
            // azzero Vocabolario!
            DW.resetVocabolario();
            // ripristino dizionario x controlli di sessione...
            foreach (var kvp in sessObjValueSaved) {
                ML.setSessionVal(kvp.Key, kvp.Value, true);
            }

            // Raised before the redirect, because the redirect ends the request.
            eh_reqUpdateMenu?.Invoke(this, new EventArgs());
            Response.Redirect(_paginaCorrente);
        }

        protected override void loadSessionData() {
            base.loadSessionData();
            // titolo pagina -- MESSAGGIO BenVenuto nell'App...
            _titleString = ML.StringSessionObj("_titleString");
        }

        // aggiorna controlli
        protected override void bindControlli() {
            if (!Page.IsPostBack) {
                lnkHelp.ToolTip = base.traduci("ApriManualeHelp");
                if (UtSn.isAuth) {
                    lnkShowHide.Text = UtSn.Traduci("lnkShowHide");
                    lblTitle.Text = UtSn.Traduci(ML.confReadString("titleApp"));
                    // A pending message is shown in both translations, then cleared, and
                    // SessionUpdateMenu is set to true; otherwise the configured welcome is shown
                    // and the flag is false.
                    if (_titleString != "") {
                        lblMessUtente.Text = UtSn.Traduci(_titleString);
                        lblMessUtenteEn.Text = $"({UtSn.TraduciEn(_titleString)})";
                        _titleString = "";
                        Session["_titleString"] = _titleString;
                        Session["SessionUpdateMenu"] = true;
                    } else {
                        lblMessUtente.Text = UtSn.Traduci(ML.confReadString("welcomeApp"));
                        lblMessUtenteEn.Text = "";
                        Session["SessionUpdateMenu"] = false;
                    }

                    btnLogOut.Text = UtSn.Traduci("LogOut");
                    btnUpdate.Text = UtSn.Traduci("Update");
                    lblUser.Text = $"{UtSn.Traduci("User")}: {UtSn.CognomeNome}";
                    // setup timer
                    setTimer();
                    // setup clock
                    setClock();
                    lnkHelp.NavigateUrl = $"~/help/{UtSn.lingua}/index.html";
                }
            }
        }

        private void setTimer() {
            // setup intervallo
            Timer1.Interval = ML.confReadInt("intUpdatePagina_ms");
        }

        // click su nascondi/visualizza...
        protected void lnkShowHide_Click(object sender, EventArgs e) {
            eh_toggleMenuSx?.Invoke(this, new EventArgs());
        }

        // Tick Timer
        protected void Timer1_Tick(object sender, EventArgs e) {
            setClock();
        }

        // setup clock
        private void setClock() {
            // Server time in 24-hour format.
            lblDateTime.Text = DateTime.Now.ToString("HH:mm:ss");
        }

        // click user cliccabile -> messo in localizzazione
        protected void lblUser_Click(object sender, EventArgs e) {
            // Clicking the user name opens the language page.
            Response.Redirect("~/chLang.aspx");
        }
    }
