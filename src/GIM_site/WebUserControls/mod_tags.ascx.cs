/*
 * Switches between divTags and divRicodifica, storing the choice in session as showRicodifica.
 * setMode updates the toggle caption and the visibility of both panels, then refreshes both child
 * controls.
 */
using GIM_data;
using System;

using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using SteamWare.memLayer;
using SteamWare;
using GIM_site;
namespace GIM_site.WebUserControls
{
    public class mod_tags :SteamWare.UserControl
    {
        protected Button btnMode;
        protected HtmlGenericControl divRicodifica;
        protected mod_SinonimiTag mod_SinonimiTag;
        protected HtmlGenericControl divTags;
        protected mod_anagTags mod_anagTags;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // On first load divTags is always shown, overwriting any value left in session.
                setMode(false);
            }
        }

        public bool _showRicodifica
        {
            set
            {
                ML.setSessionVal("showRicodifica", value);
            }
            get
            {
                return ML.BoolSessionObj("showRicodifica");
            }
        }

        private void setMode(bool showRicodifica)
        {
            _showRicodifica = showRicodifica;
            string nextAction = "";
            if (showRicodifica)
            {
                nextAction = "MostraTags";
            }
            else
            {
                nextAction = "MostraRicodifica";
            }
            // The caption names the view a click would switch to.
            btnMode.Text = traduci(nextAction);
            divRicodifica.Visible = showRicodifica;
            divTags.Visible = !showRicodifica;
            mod_anagTags.doUpdate();
            mod_SinonimiTag.doUpdate();
        }

        protected void btnMode_Click(object sender, EventArgs e)
        {
            setMode(!_showRicodifica);
            // setMode has already called both doUpdate methods, so each click rebinds each child
            // twice.
            mod_anagTags.doUpdate();
            mod_SinonimiTag.doUpdate();
        }
    }
}
