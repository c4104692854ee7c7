/*
 * Master page that shows the executing assembly's version, the current time and the CognomeNome of
 * user_std.UtSn. On the first request, Page_Load sets the version, applies the Timer1 interval
 * from configuration and fills the time and name labels once. After that, each Timer1 tick
 * refreshes only the time and name labels.
 */
using System;
using System.Reflection;
using SteamWare;
using SteamWare.memLayer;

namespace GIM_site
{
    public class Bootstrap : System.Web.UI.MasterPage
    {
        protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
        protected Microsoft.AspNet.Web.Optimization.WebForms.BundleReference BundleReference1;
        protected Microsoft.AspNet.Web.Optimization.WebForms.BundleReference BundleReference2;
        protected System.Web.UI.WebControls.ContentPlaceHolder HeadContent;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.ScriptManager ScriptManager1;
        protected System.Web.UI.UpdatePanel uppFeatured;
        protected System.Web.UI.WebControls.ContentPlaceHolder FeaturedContent;
        protected System.Web.UI.UpdatePanel uppContainer;
        protected System.Web.UI.WebControls.ContentPlaceHolder MCon;
        protected System.Web.UI.UpdatePanel uppFooter;
        protected System.Web.UI.Timer Timer1;
        protected System.Web.UI.WebControls.Label lblDateTime;
        protected System.Web.UI.WebControls.Label lblUtente;
        protected System.Web.UI.WebControls.Label lblVers;
        protected System.Web.UI.WebControls.Image logoSW;
        protected System.Web.UI.WebControls.PlaceHolder PlaceHolder2;

        public event EventHandler eh_Search_Submit;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // Version.ToString gives all four parts, so this shows, for example, v.1.2.0.0.
                lblVers.Text = string.Format("v.{0}", Assembly.GetExecutingAssembly().GetName().Version);
                setTimer();
                updateLabels();
            } // fine if
        } // fine funz

        private void setTimer()
        {
            // The tick period in milliseconds comes from the intUpdatePagina_ms setting and is set
            // only on the first request.
            Timer1.Interval = ML.confReadInt("intUpdatePagina_ms");
        }

        protected void Timer1_Tick(object sender, EventArgs e)
        {
            // The version label is not touched here, because its text was set once on first load.
            updateLabels();
        } // fine sub

        private void updateLabels()
        {
            // Uses the server's local time in the current culture's default format, not the
            // browser's time.
            lblDateTime.Text = DateTime.Now.ToString();
            lblUtente.Text = user_std.UtSn.CognomeNome;
        } // fine sub
    }
}
