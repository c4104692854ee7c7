namespace GIM_site {
    using System;
    using System.Web;
    using System.Web.UI.WebControls;

    using SteamWare;
    using SteamWare.memLayer;
    using static SteamWare.memLayer.ML;

    using SteamWare.DataWrap;
    using static SteamWare.DataWrap.DW;

    using static SteamWare.logger;
    using System.Configuration;

    public class mod_menuBottomMini : System.Web.UI.UserControl {
        protected Label lblCopyRight;
        protected Label lbl1;

        protected void Page_Load(object sender, EventArgs e) {
            // A missing key returns null, which interpolation renders as empty text.
            lblCopyRight.Text = $"{ConfigurationManager.AppSettings.Get("copyRight")}";
        }
    }
}
