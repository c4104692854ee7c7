using GIM_data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Microsoft.AspNet.Web.Optimization.WebForms;
using GIM_site;
using CyraVo;
using CyraVo.DataWrap;
using CyraVo.memLayer;
using static CyraVo.user_std;
namespace GIM_site.WebUserControls
{
    public class mod_testata : ApplicationUserControl
    {
        protected BundleReference BundleReference1;
        protected BundleReference BundleReference2;
        protected HyperLink hlHome;
        protected LinkButton lbnUpdate;
        protected LinkButton lbnUpdate2;
        protected HtmlGenericControl itemPlaceholderContainer;
        protected Repeater menu;
        protected XmlDataSource XmlMenu;
        protected TextBox txtSearch;
        protected HyperLink hlLang;

        /// <summary>
        /// Header: sends unauthenticated users to login, remembering the page, otherwise builds the
        /// menu.
        /// </summary>
        protected override void Page_Load(object sender, EventArgs e)
        {
            base.Page_Load(sender, e);
            if (!Page.IsPostBack)
            {   //carico menu
                // se utente non autentificato mando a pagina Login 
                if (!UtSn.isAuth)
                {
                    // se non è la pagina del login, salvo pagina in sessione e reindirizzo alla pagina di Login
                    String localPage = Request.Url.LocalPath.Split('/').Last();// ottengo nome della pagina corrente
                    // Compares the last path segment only, so the login page itself never
                    // redirects to itself.
                    if (localPage != "login")
                    {
                        // salvataggio della pagina in sessione
                        Session["nextPage"] = localPage;
                        Response.Redirect("login");//reindirizzo alla pagina di Login
                    }
                }
                else
                {

                    // fix visibilità su elemtn padre
                    PagCorrente();
                    // update del menu
                    updateTreeMenu();
                }

                // binding testata
                hlHome.DataBind();
            }
        }

        /// <summary>
        /// path icona da utilizzare per la pagina corrente
        /// </summary>
        public string cssIconPag
        {
            get
            {
                string retval = "";
                // A page missing from the permissions returns empty.
                try
                {
                    DataLayer_AnagGen.PermessiRow rowPerm = (DataLayer_AnagGen.PermessiRow)((DataTable)UtSn.permessi).Select(string.Format("URL = '{0}'", (user_std.pagCorrente ?? "").Replace("'", "''")))[0];
                    retval = traduci(rowPerm.DESCRIZIONE);
                }
                catch
                {
                }
                return retval;
            }
        }

        /// <summary>
        /// nome della pagina visualizzata
        /// </summary>
        public string nomePag
        {
            get
            {
                string retval = "";
                // Same lookup as cssIconPag; a page with no permission row returns empty.
                try
                {
                    DataLayer_AnagGen.PermessiRow rowPerm = (DataLayer_AnagGen.PermessiRow)((DataTable)UtSn.permessi).Select(string.Format("URL = '{0}'", (user_std.pagCorrente ?? "").Replace("'", "''")))[0];
                    retval = traduci(rowPerm.NOME);
                }
                catch
                {
                }
                return retval;
            }
        }

        /// <summary>
        /// richiesta traduzione
        /// </summary>
        /// <param name="lemma"></param>
        /// <returns></returns>
        public string traduci(object lemma)
        {
            return UtSn.Traduci(lemma.ToString());
        }


        /// <summary>
        /// forza caricamento del tree menu
        /// </summary>
        private void updateTreeMenu()
        {
            try
            {
                // se vuoto faccio redirect a default
                if (UtSn.mappaSito == "")
                {
                    Response.Redirect("default");
                }
                XmlMenu.Data = UtSn.mappaSito;
                XmlMenu.XPath = "mainMenu/menu";
                XmlMenu.DataBind();
            }
            catch
            {
                // rientro dal default (nuovo login) e ricarico: tornare alla stessa pagina ripeterebbe l'errore
                Response.Redirect("default");
            }
        }

        /// <summary>
        /// forza ricostruzione mappa sito in cache e update del menu
        /// </summary>
        public void forzaUpdateMenu()
        {
            UtSn.ricaricaMappaSito();
            updateTreeMenu();
        }

        /// <summary>
        /// verifica se la classe di default della pagina
        /// </summary>
        /// <param name="nomeElem"></param>
        /// <returns></returns>
        public string liClass(string nomeElem)
        {

            string retval = "";
            try
            {
                // Substring match, so a name contained in another page's name also marks that one
                // active.
                if (user_std.pagCorrente.IndexOf(nomeElem) >= 0)
                {
                    retval = "active";
                }
            }
            catch
            {
            }
            return retval;
        }

        /// <summary>
        /// ottiene nome della pagina corrente e se necessario guadagna rif alla precedente
        /// </summary>
        /// <returns></returns>
        protected override void PagCorrente()
        {
            base.PagCorrente();
            user_std.pagCorrente = Request.Url.LocalPath.Split('/').Last();
            // se PREC non impostata la imposto a CURRENT
            if (user_std.pagPrecedente == "")
            {
                user_std.pagPrecedente = user_std.pagCorrente;
            }

        }

        private void doFullDataUpdate()
        {
            // Values to keep are read before the session is cleared, since RemoveAll erases them.
            string valRicercaCdC = ML.StringSessionObj("valRicercaCdC");
            string lingua = UtSn.lingua;
            string USER_NAME = ML.StringSessionObj("USER_NAME");
            string DOMINIO = ML.StringSessionObj("DOMINIO");
            bool isForcedUser = UtSn.isForcedUser;
            Dictionary<string, string> vlpUpdt = ML.valSess2SurvUpd;
            Session.RemoveAll();// TENTATIVO Pulizia COERENZA CDC...
            ML.flushRegisteredCache();
            ML.setSessionVal("valRicercaCdC", valRicercaCdC);
            // The user is rebuilt from the saved domain and name, then language and forced-user
            // flag are restored over its defaults.
            UtSn.startUpUtente(DOMINIO, USER_NAME);
            UtSn.lingua = lingua;
            UtSn.isForcedUser = isForcedUser;
            DW.resetVocabolario();
            // reinizializzo altri valori essenziali x mantenere coerenza CDC
            foreach (KeyValuePair<string, string> parm in vlpUpdt)
            {
                // Restores values taken from ML.valSess2SurvUpd before the clear.
                ML.setSessionVal(parm.Key, parm.Value, true);
            }
            // Redirect ends the request, so nothing after a call to this method runs.
            Response.Redirect(_paginaCorrente);
        }

        protected void lbnUpdate_Click(object sender, EventArgs e)
        {
            doFullDataUpdate();
        }

        /// <summary>
        /// set-get del valore di ricerca corrente
        /// </summary>
        public string searchVal
        {
            get
            {
                return txtSearch.Text.Trim();
            }
            set
            {
                ML.setSessionVal("valoreCercato", value);
                txtSearch.Text = value;
            }
        }

        /// <summary>
        /// evento innescato per cambio ricerca
        /// </summary>
        public event EventHandler eh_nuovaRicerca;

        public bool pageHasSearch { get; set; } = false;

        protected void txtSearch_TextChanged(object sender, EventArgs e)
        {
            // Stored trimmed before listeners run, so they can read it from session.
            ML.setSessionVal("valoreCercato", txtSearch.Text.Trim());
            if (this.eh_nuovaRicerca != null)
            {
                this.eh_nuovaRicerca(this, new EventArgs());
            }
        }
    }
}
