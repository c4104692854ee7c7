    using System;
    using System.Diagnostics;
    using System.Reflection;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;


    public class mod_menuBottom : UserControl {
        protected Label lblApp;
        protected Label lblrev;
        protected Label lblCopyRight;

        protected void Page_Load(object sender, EventArgs e) {
            this.lblApp.Text = $"v.{Assembly.GetExecutingAssembly().GetName().Version}";
            FileVersionInfo fVersInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            lblCopyRight.Text = $"<b>{fVersInfo.LegalCopyright}</b>";
        }
    }
