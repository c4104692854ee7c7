/*
 * Manages the links between tags and items with two panels: a grid of items for a tag and a grid
 * of tags for an item, with a dropdown to add a link. The panel shown is chosen by modoControllo,
 * which is held in session under "modoControlloT2I" and applied on every load by
 * fixVisualizzazione. The current tag code and item index live in hidden fields and are
 * upper-cased on both read and write. Adding or deleting a link rebinds the dropdown of available
 * tags so that it stays in step with the tag grid.
 */
using GIM_data;
using System;
using System.Linq;
using System.Web.UI;
using Microsoft.AspNet.FriendlyUrls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using SteamWare.memLayer;
using SteamWare;
using static TA_app;
using ADB = GIM_data.DS_applicazioneTableAdapters;
using DTO = SteamWare.DataWrap;
using System.Data.SqlClient;

namespace GIM_site.WebUserControls
{
    public class mod_tag2Item : ApplicationUserControl
    {
        protected HiddenField hfTagCode;
        protected HiddenField hfIdxItem;
        protected HtmlGenericControl divTags;
        protected LinkButton lbtAddNew;
        protected DropDownList ddlTags;
        protected ObjectDataSource odsTagsAvail;
        protected GridView grViewTags;
        protected Label lblNumRecTags;
        protected ObjectDataSource odsByItem;
        protected HtmlGenericControl divItems;
        protected GridView grViewItem;
        protected Label lblNumRecItem;
        protected ObjectDataSource odsByTags;

        // modalità controllo: ITEMS/TAGS
        public string modoControllo
        {
            get
            {
                // "TAGS" is kept only if reading or upper-casing the session value throws; any
                // other unrecognised value still falls to the TAGS branch in fixVisualizzazione.
                string retval = "TAGS";
                try
                {
                    retval = ML.StringSessionObj("modoControlloT2I").ToUpper();
                }
                catch
                {
                }
                return retval;
            }
            set
            {
                // memorizzo in cache
                ML.setSessionVal("modoControlloT2I", value.ToUpper());
                // Visibility is reapplied at once, so the change shows without waiting for the
                // next load.
                fixVisualizzazione();
            }
        }

        public string TagCode
        {
            get
            {
                string retVal = "";
                // An empty field returns "" directly; otherwise the value is upper-cased, e.g.
                // "abc" becomes "ABC".
                if (hfTagCode.Value != "")
                {
                    retVal = hfTagCode.Value.ToUpper();
                }
                return retVal;
            }
            set
            {
                hfTagCode.Value = value.ToUpper();
            }
        }

        /// <summary>
        /// idx dell'item in modalità TAG > Items
        /// </summary>
        public string IdxItem
        {
            get
            {
                string retVal = "";
                if (hfIdxItem.Value != "")
                {
                    // The index is kept as a string; lbtAddNew_Click converts it, so an empty or
                    // non-numeric value blocks the insert.
                    retVal = hfIdxItem.Value.ToUpper();
                }
                return retVal;
            }
            set
            {
                hfIdxItem.Value = value.ToUpper();
            }
        }

        protected override void Page_Load(object sender, EventArgs e)
        {
            base.Page_Load(sender, e);
            // This runs on postbacks too, so the mode stored in session always decides which panel
            // is visible.
            fixVisualizzazione();
        }

        /// <summary>
        /// "ITEMS" shows divItems and hides divTags; "TAGS" or any other value does the opposite.
        /// It returns true when divItems is shown.
        /// </summary>
        private bool fixVisualizzazione()
        {
            bool retVal = false;
            // setting mostra items 
            switch (modoControllo)
            {
                case "ITEMS": // mostro i TAGS
                    retVal = true;
                    break;

                case "TAGS": // mostro gli ITEMS
                default:
                    retVal = false;
                    break;
            }
            divItems.Visible = retVal;
            divTags.Visible = !retVal;
            return retVal;
        }

        /// <summary>
        /// evento innescato per reset della selezione (resetta il controllo tag2item)
        /// </summary>
        public event EventHandler eh_resetSelezione;

        protected void grViewItem_DataBound(object sender, EventArgs e)
        {
            if (grViewItem.Rows.Count > 0)
            {
                // ripulisco eventuali tag titoli colonne
                foreach (TableCell myCell in grViewItem.HeaderRow.Cells)
                {
                    try
                    {
                        // Only sortable columns have a LinkButton in the header; for other cells
                        // the cast fails and the exception is swallowed, so those captions stay
                        // untranslated.
                        LinkButton myLink = (LinkButton)myCell.Controls[0];
                        myLink.Text = traduci(myLink.Text);
                    }
                    catch { }
                }
                // aggiorno header NumRecord
                int maxRec = grViewItem.Rows.Count + (grViewItem.PageSize * (grViewItem.PageCount - 1));
                // The total assumes every page before the last is full. With PageSize 10,
                // PageCount 3 and 4 rows on the last page it shows 4 + 10*2 = 24. On a full
                // earlier page it reads 10 + 20 = 30, so it is exact only on the last page.
                lblNumRecItem.Text = string.Format("{0} records of ~ {1}", grViewItem.Rows.Count, maxRec);
            }
            else
            {
                lblNumRecItem.Text = "";
            }
        }

        protected void grViewTags_DataBound(object sender, EventArgs e)
        {
            if (grViewTags.Rows.Count > 0)
            {
                // ripulisco eventuali tag titoli colonne
                foreach (TableCell myCell in grViewTags.HeaderRow.Cells)
                {
                    try
                    {
                        LinkButton myLink = (LinkButton)myCell.Controls[0];
                        myLink.Text = traduci(myLink.Text);
                    }
                    catch { }
                }
                // aggiorno header NumRecord
                int maxRec = grViewTags.Rows.Count + (grViewTags.PageSize * (grViewTags.PageCount - 1));
                // This uses the same estimate as the items grid, here applied to the tags grid.
                lblNumRecTags.Text = string.Format("{0} records of ~ {1}", grViewTags.Rows.Count, maxRec);
            }
            else
            {
                lblNumRecTags.Text = "";
            }
        }

        protected void btnReset_Click(object sender, EventArgs e)
        {
            // Each call raises eh_resetSelezione, so one click notifies subscribers twice.
            resetSelezione("TAGS");
            resetSelezione("ITEMS");
        }

        /// <summary>
        /// resetta operazioni in corso e il draw
        /// </summary>
        public void resetSelezione(string quale)
        {
            // Any value other than "TAGS" resets the items grid.
            switch (quale)
            {
                case "TAGS":
                    // resetto la selezione
                    grViewTags.SelectedIndex = -1;
                    grViewTags.DataBind();
                    break;

                case "ITEMS":
                default:
                    // resetto la selezione
                    grViewItem.SelectedIndex = -1;
                    grViewItem.DataBind();
                    break;
            }
            if (eh_resetSelezione != null)
            {
                this.eh_resetSelezione(this, new EventArgs());
            }
        }

        protected void grViewItem_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // setto gridview come row di selezione
            grViewItem.SelectedIndex = e.NewEditIndex;
        }

        /// <summary>
        /// Entering edit also selects the row, so SelectedIndex follows the row being edited.
        /// </summary>
        protected void grViewTags_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // setto gridview come row di selezione
            grViewTags.SelectedIndex = e.NewEditIndex;
        }

        protected void btnNewFromEmpty_Click(object sender, EventArgs e)
        {
            // resetto selezione e creo nuovo
            // NON FACCIO NULLA!
        }

        /// <summary>
        /// verifica che non vi siano figli collegati al tag selezionato
        /// </summary>
        /// <param name="_TagCode">tag di cui richiedo figli</param>
        /// <returns></returns>
        public bool hasChild(object _TagCode)
        {
            // Links are counted in both tag2item and tag2Macc; a null tag or a failing query is
            // swallowed and yields false.
            bool retval = false;
            int numRecord = 0;
            string tagCode = "";
            try
            {
                tagCode = _TagCode.ToString();
                // tag2item
                numRecord += TA_app.obj.taTag2Item.getByTag(tagCode).Rows.Count;
                // tag2Macc
                numRecord += TA_app.obj.taTag2Macc.getByTag(tagCode).Rows.Count;
                retval = (numRecord > 0);
            }
            catch { }
            return retval;
        }

        /// <summary>
		/// forza aggiornamento VISTA
		/// </summary>
        public void doUpdate()
        {
            // rifaccio il binding di tutti i componenti!
            grViewTags.DataBind();
            // Both grids are rebound whichever panel is visible.
            grViewItem.DataBind();
        }

        protected void lbtAddNew_Click(object sender, EventArgs e)
        {
            // aggiungo collegamento ad item da params
            int idxItem = 0;
            try
            {
                // An empty or non-numeric IdxItem leaves 0, which blocks the insert below.
                idxItem = Convert.ToInt32(IdxItem);
            }
            catch { }
            // A link is inserted only when a tag is chosen and the item index is positive.
            if (ddlTags.SelectedValue!=""&&idxItem>0)
            {
                TA_app.obj.taTag2Item.Insert(idxItem, ddlTags.SelectedValue);
                grViewTags.DataBind();
                // The dropdown is rebound after the grid so that the list from odsTagsAvail
                // reflects the new link.
                ddlTags.DataBind();
            }
        }

        protected void grViewTags_RowDeleted(object sender, GridViewDeletedEventArgs e)
        {
            // The dropdown is rebound after a delete so that the list from odsTagsAvail reflects
            // the removed link.
            ddlTags.DataBind();
        }
    }
}
