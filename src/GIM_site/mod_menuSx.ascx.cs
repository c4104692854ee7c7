    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    using SteamWare;
    using SteamWare.memLayer;
    using static SteamWare.memLayer.ML;

    using SteamWare.DataWrap;
    using static SteamWare.DataWrap.DW;

    using static SteamWare.user_std;

    public class mod_menuSx : ApplicationUserControl {
        protected Panel pnlTree;
        protected TreeView tvMenuSx;
        protected XmlDataSource XmlDataSource1;

        protected override void aggiornaControlliDataGL() {
            // The menu is built only for authenticated users, and only on the first request,
            // because the tree keeps its state across postbacks.
            if (UtSn.isAuth) {
                if (!Page.IsPostBack) {
                    // ogni tanto dopo il OnInit viene chiamato il LOAD => nuovamente
                    updateTreeMenu();
                }
            }
        }

        private void updateTreeMenu() {
            // Binds the tree to the session site map, taking its mainMenu/menu nodes as the roots.
            XmlDataSource1.Data = UtSn.mappaSito;
            XmlDataSource1.XPath = "mainMenu/menu";
            XmlDataSource1.DataBind();
        }

        /// <summary>
        /// forza riaggiornamento di sessione della mappa del sito e rilancia il binding
        /// </summary>
        public void forzaUpdateMenu() {
            // The session site map is reloaded before rebinding, or the tree would show the cached
            // map.
            UtSn.ricaricaMappaSito();
            updateTreeMenu();
        }
    }
