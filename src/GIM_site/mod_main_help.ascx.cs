    /*
     * Shows a help and welcome panel whose title and body are translated from configuration
     * defaults, unless setupMessaggio has supplied other keys first. Its links are hidden through
     * a CSS class when the user lacks the needed right.
     */
    using System;
    using System.Web;
    using System.Web.UI.WebControls;

    using SteamWare;
    using SteamWare.memLayer;
    using static SteamWare.memLayer.ML;

    using SteamWare.DataWrap;
    using static SteamWare.DataWrap.DW;

    using static SteamWare.user_std;

    public class mod_main_help : ApplicationUserControl {
        // variabili
        protected string defaultApp;
        protected string defaultTitle;
        protected string defaultBody;

        protected Label lblTitle;
        protected Label lblMess;
        protected HyperLink hlInsertRichiesta;
        protected HyperLink hlElencoRichieste;
        protected HyperLink hlMtzProg;
        protected HyperLink hlConsRic;
        protected HyperLink hlMagRic;

        protected override void OnInit(EventArgs e) {
            base.OnInit(e);
            // per default setting
            hlMagRic.DataBind();
            hlConsRic.DataBind();
        }

        // traduzione oggetto
        protected override void traduciObj() {
            // ?? keeps any values from setupMessaggio, so that call must come before translation.
            defaultApp = defaultApp ?? ML.confReadString("defaultApp");
            defaultTitle = defaultTitle ?? ML.confReadString("defaultTitle");
            defaultBody = defaultBody ?? ML.confReadString("defaultBody");
            // Title and body come from configuration unless setupMessaggio has set them.
            lblTitle.Text = UtSn.Traduci(defaultTitle);
            lblMess.Text = UtSn.Traduci(defaultBody);
        }


        // iniziaslizza messaggio
        public void setupMessaggio(string app2transl, string titolo2transl, string body2transl) {
            defaultApp = app2transl;
            defaultTitle = titolo2transl;
            defaultBody = body2transl;
        }


        // ritorna la stringa di classe --> Hidden oppure no....
        public string checkShow(object refRight) {
            bool canShow = false;
            try {
                // A null refRight throws and is caught, so it counts as no right.
                canShow = UtSn.userHasRight(refRight.ToString());
            }
            catch { }
            string answ = "";
            if (!canShow)
                answ = "hidden ";

            return answ;
        }
    }
