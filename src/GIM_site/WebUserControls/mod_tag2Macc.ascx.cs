/*
 * Manages the links between tags and machines through two panels, one of machines for a tag and
 * one of tags for a machine. The panel shown is chosen by modoControllo, held in session under
 * "modoControlloT2M". An add panel, toggled and remembered in session as addNewMacc, lists
 * machines in a list box. Every entry is preselected on each bind, and the add button inserts a
 * link for each selected entry using the tag code from the hidden field. Page_Load reapplies panel
 * visibility and the add-panel state on every request. Adding or deleting a link rebinds the
 * machine grid and the list box together.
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
    public class mod_tag2Macc : ApplicationUserControl
    {
        protected HiddenField hfTagCode;
        protected HiddenField hfIdxMacc;
        protected HtmlGenericControl divTags;
        protected GridView grViewTags;
        protected Label lblNumRecTags;
        protected ObjectDataSource odsByItem;
        protected HtmlGenericControl divMacc;
        protected Button btnShowHideAdd;
        protected HtmlGenericControl divAddNew;
        protected LinkButton lbtAddNew;
        protected TextBox txtCercaMacchine;
        protected ListBox listMacchine;
        protected ObjectDataSource odsMacchine;
        protected GridView grViewMacc;
        protected Label lblNumRecMacc;
        protected ObjectDataSource odsByTags;

        // modalità controllo: MACC/TAGS
        public string modoControllo
        {
            get
            {
                // "TAGS" is kept only if reading or upper-casing the session value throws; any
                // other unrecognised value still falls to the TAGS branch.
                string retval = "TAGS";
                try
                {
                    retval = ML.StringSessionObj("modoControlloT2M").ToUpper();
                }
                catch
                {
                }
                return retval;
            }
            set
            {
                // memorizzo in cache
                ML.setSessionVal("modoControlloT2M", value.ToUpper());
                // Visibility is reapplied at once, so the change shows without waiting for the
                // next load.
                fixVisualizzazione();
            }
        }

        /// <summary>
        /// modalita' Aggiungi???
        /// </summary>
        public bool addNewMacc
        {
            get
            {
                bool retval = false;
                // A failing session read leaves false, so the add panel stays hidden.
                try
                {
                    retval = ML.BoolSessionObj("addNewMacc");
                }
                catch
                {
                }
                return retval;
            }
            set
            {
                // memorizzo in cache
                ML.setSessionVal("addNewMacc", value);
                // The setter reapplies the add panel's visibility and caption right away.
                fixAddNewT2M();
            }
        }

        private void fixAddNewT2M()
        {
            // The panel's visibility and the button caption both follow addNewMacc; the caption
            // names the action a click would perform.
            divAddNew.Visible = addNewMacc;
            string testoNext = "";
            if (addNewMacc)
            {
                testoNext = "HideAddNew";
            }
            else
            {
                testoNext = "ShowAddNew";
            }
            btnShowHideAdd.Text = traduci(testoNext);
        }

        public string TagCode
        {
            get
            {
                string retVal = "";
                if (hfTagCode.Value != "")
                {
                    // An empty field returns "" directly; otherwise the value is upper-cased.
                    // lbtAddNew_Click reads hfTagCode.Value directly, so it gets the value as
                    // stored.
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
        /// idx del genmac in modalità TAG > Macchine
        /// </summary>
        public string IdxMacc
        {
            get
            {
                string retVal = "";
                if (hfIdxMacc.Value != "")
                {
                    // An empty field returns "" directly; otherwise the value is upper-cased.
                    retVal = hfIdxMacc.Value.ToUpper();
                }
                return retVal;
            }
            set
            {
                hfIdxMacc.Value = value.ToUpper();
            }
        }

        protected override void Page_Load(object sender, EventArgs e)
        {
            base.Page_Load(sender, e);
            fixVisualizzazione();
            // Both states are read from session on every request, including postbacks, so they
            // override markup defaults.
            fixAddNewT2M();
        }

        protected void listMacchine_DataBound(object sender, EventArgs e)
        {
            ListBox myCtrl = (ListBox)sender;
            // Every entry is selected after each bind, so clicking add without deselecting links
            // every listed machine.
            foreach (ListItem item in myCtrl.Items)
            {
                // Set 'Selected' property to "true":
                item.Selected = true;
            }
        }

        protected void listMacchine_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// "MACC" shows divMacc and hides divTags; "TAGS" or any other value does the opposite.
        /// </summary>
        private bool fixVisualizzazione()
        {
            bool retVal = false;
            // setting mostra items 
            switch (modoControllo)
            {
                case "MACC": // mostro macchine
                    retVal = true;
                    break;

                case "TAGS": // mostro i TAGS
                default:
                    retVal = false;
                    break;
            }
            divMacc.Visible = retVal;
            divTags.Visible = !retVal;
            return retVal;
        }

        /// <summary>
        /// evento innescato per reset della selezione (resetta il controllo tag2item)
        /// </summary>
        public event EventHandler eh_resetSelezione;

        protected void grViewMacc_DataBound(object sender, EventArgs e)
        {
            if (grViewMacc.Rows.Count > 0)
            {
                // ripulisco eventuali tag titoli colonne
                foreach (TableCell myCell in grViewMacc.HeaderRow.Cells)
                {
                    try
                    {
                        LinkButton myLink = (LinkButton)myCell.Controls[0];
                        myLink.Text = traduci(myLink.Text);
                    }
                    catch { }
                }
                // aggiorno header NumRecord
                int maxRec = grViewMacc.Rows.Count + (grViewMacc.PageSize * (grViewMacc.PageCount - 1));
                // This is the same estimate as the tags grid: rows shown plus
                // PageSize*(PageCount-1). For example, 3 rows + 10*1 = 13 when PageSize is 10 and
                // there are 2 pages.
                lblNumRecMacc.Text = string.Format("{0} records of ~ {1}", grViewMacc.Rows.Count, maxRec);
            }
            else
            {
                lblNumRecMacc.Text = "";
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
                // The estimate is exact only on the last page; on a full earlier page it counts
                // that page as if it were the last.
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
            resetSelezione("MACC");
        }

        /// <summary>
        /// resetta operazioni in corso e il draw
        /// </summary>
        public void resetSelezione(string quale)
        {
            // Any value other than "TAGS" resets the machine grid.
            switch (quale)
            {
                case "TAGS":
                    // resetto la selezione
                    grViewTags.SelectedIndex = -1;
                    grViewTags.DataBind();
                    break;

                case "MACC":
                default:
                    // resetto la selezione
                    grViewMacc.SelectedIndex = -1;
                    grViewMacc.DataBind();
                    break;
            }
            if (eh_resetSelezione != null)
            {
                this.eh_resetSelezione(this, new EventArgs());
            }
        }

        protected void grViewMacc_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // setto gridview come row di selezione
            grViewMacc.SelectedIndex = e.NewEditIndex;
        }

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
            // Only tag2Macc links are counted. If the count fails, retval is set to true, so an
            // error makes the tag look as if it has children.
            bool retval = false;
            int numRecord = 0;
            string tagCode = "";
            try
            {
                tagCode = _TagCode.ToString();
                // tag2Macc
                numRecord += TA_app.obj.taTag2Macc.getByTag(tagCode).Rows.Count;
                retval = (numRecord > 0);
            }
            catch { retval = true; }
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
            grViewMacc.DataBind();
        }

        protected void lbtAddNew_Click(object sender, EventArgs e)
        {
            // loop elementi nella listbox e copio quelli selezionati su tabella
            int idxMacc = 0;
            foreach (ListItem myItem in listMacchine.Items)
            {
                if (myItem.Selected)
                {
                    // The conversion has no guard here, so a non-numeric value throws and stops
                    // the loop; of the values that convert, only positive ones are inserted.
                    idxMacc = Convert.ToInt32(myItem.Value);
                    if(idxMacc>0)
                    {
                        // One link is inserted per selected machine, always with the raw
                        // hidden-field tag code.
                        TA_app.obj.taTag2Macc.Insert(hfTagCode.Value, idxMacc);
                    }
                }
            }
            // AGGIORNO DATACONTAINERS
            grViewMacc.DataBind();
            // The list box rebind fires listMacchine_DataBound, which selects every entry again.
            listMacchine.DataBind();
        }

        protected void grViewTags_RowDeleted(object sender, GridViewDeletedEventArgs e)
        {
        }

        protected void grViewMacc_RowDeleted(object sender, GridViewDeletedEventArgs e)
        {
            // Rebinding after a delete fires listMacchine_DataBound again, leaving every entry
            // selected.
            listMacchine.DataBind();
        }

        protected void btnShowHideAdd_Click(object sender, EventArgs e)
        {
            // The setter already calls fixAddNewT2M, so the explicit call repeats the same update.
            addNewMacc = !addNewMacc;
            fixAddNewT2M();
        }
    }
}
