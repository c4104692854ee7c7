/*
 * Lets the user find items and record a chosen one through taMovMag. A grid bound through odsFilt
 * shows either every item or only the items for the machine index held in a hidden field. The mode
 * flag lives in session, so it survives postbacks. Every event that can change what the grid shows
 * calls fixOds, which rewires the data source, updates the toggle caption and rebinds. Selecting a
 * row inserts a record for that item with the session value numIntMtz_sel, then raises
 * eh_newrecord.
 */
using GIM_data;
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using GIM_site;
using SteamWare;
using SteamWare.memLayer;
using static TA_app;
namespace GIM_site.WebUserControls
{
    public class mod_ricercaItem : SteamWare.UserControl
    {
        protected TextBox txtCerca;
        protected LinkButton lbtOdsMode;
        protected GridView grView;
        protected ObjectDataSource odsFilt;
        protected HiddenField hdIdxMacchina;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // On first load the control always starts in filtered mode, so the caption offers
                // the switch to all items; the caption always names the mode a click would switch
                // to.
                showAllItems = false;
                lbtOdsMode.Text = traduci("showAllItems");
            }
        }


        /// <summary>
        /// Clear runs before either branch, so repeated calls never pile up duplicate idxMacchina
        /// parameters; it also removes any select parameter declared in markup.
        /// </summary>
        private void fixOds()
        {
            string nextCaption = "";
            if (showAllItems)
            {
                nextCaption = "showItemsAssegnati";
                odsFilt.SelectMethod = "GetData";
                odsFilt.SelectParameters.Clear();
            }
            else
            {
                nextCaption = "showAllItems";
                odsFilt.SelectMethod = "getByIdxMacc";
                odsFilt.SelectParameters.Clear();
                // idxMacchina reads 0 when the hidden field is empty or not numeric, so filtered
                // mode then queries machine 0.
                odsFilt.SelectParameters.Add("idxMacchina", System.Data.DbType.Int32, idxMacchina.ToString());
            }
            lbtOdsMode.Text = traduci(nextCaption);
            grView.DataBind();
        }


        /// <summary>
        /// Kept in session under "showAllItems" rather than in the control, so the mode is tied to
        /// the user session and not to a single page instance.
        /// </summary>
        public bool showAllItems
        {
            set
            {
                ML.setSessionVal("showAllItems", value);
            }
            get
            {
                return ML.BoolSessionObj("showAllItems");
            }
        }


        protected void lbtOdsMode_Click(object sender, EventArgs e)
        {
            // The flag is toggled before fixOds because fixOds reads it to choose the select
            // method.
            showAllItems = !showAllItems;
            fixOds();
        }

        public int idxMacchina
        {
            get
            {
                int retval = 0;
                try
                {
                    retval = Convert.ToInt32(hdIdxMacchina.Value);
                }
                catch
                {
                }
                return retval;
            }
            set
            {
                hdIdxMacchina.Value = value.ToString();
            }
        }


        protected void txtCerca_TextChanged(object sender, EventArgs e)
        {
            fixOds();
        }

        protected void grView_SelectedIndexChanged(object sender, EventArgs e)
        {
            int nextIdx = 0;
            try
            {
                // A missing key or a value that can't be converted leaves nextIdx at 0, so nothing
                // is inserted and no event is raised.
                nextIdx = Convert.ToInt32(grView.SelectedDataKey["idxItem"]);
            }
            catch { }
            if (nextIdx > 0)
            {
                TA_app.obj.taMovMag.insertQuery(nextIdx, ML.IntSessionObj("numIntMtz_sel"), 1);
                raiseEvent();
            }
            // la selezione fa rileggere la griglia: la rilego nella modalità corrente
            fixOds();
        }

        /// <summary>
        /// evento innescato per il rilascio di un nuovo record
        /// </summary>
        public event EventHandler eh_newrecord;
        /// <summary>
        /// With no subscribers attached, nothing happens.
        /// </summary>
        protected void raiseEvent()
        {
            if (this.eh_newrecord != null)
            {
                this.eh_newrecord(this, new EventArgs());
            }
        }

        /// <summary>
        /// Paging rebinds through fixOds as well, so the new page uses the current mode's select
        /// method.
        /// </summary>
        protected void grView_PageIndexChanged(object sender, EventArgs e)
        {
            fixOds();
        }
    }
}
