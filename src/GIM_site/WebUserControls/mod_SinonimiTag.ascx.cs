using GIM_data;
using System;
using System.Linq;
using System.Web.UI;
using Microsoft.AspNet.FriendlyUrls;
using System.Web.UI.WebControls;
using SteamWare.memLayer;
using SteamWare;

using static TA_app;
namespace GIM_site.WebUserControls
{
    /// <summary>
    /// Tag synonym grid with creation of a placeholder tag and checks on links to items and
    /// machines.
    /// </summary>
    public class mod_SinonimiTag :ApplicationUserControl
    {
        protected GridView grView;
        protected Label lblNumRec;
        protected ObjectDataSource ods;
        protected ObjectDataSource odsTags;

        protected void grView_DataBound(object sender, EventArgs e)
        {
            if (grView.Rows.Count > 0)
            {
                // ripulisco eventuali tag titoli colonne
                foreach (TableCell myCell in grView.HeaderRow.Cells)
                {
                    try
                    {
                        LinkButton myLink = (LinkButton)myCell.Controls[0];
                        myLink.Text = traduci(myLink.Text);
                    }
                    catch { }
                }
                // aggiorno header NumRecord
                int maxRec = grView.Rows.Count + (grView.PageSize * (grView.PageCount - 1));
                // Estimate assumes every earlier page is full, e.g. 7 rows on page 3 of 3 with
                // PageSize 10 gives 27.
                lblNumRec.Text = string.Format("{0} records of ~ {1}", grView.Rows.Count, maxRec);
            }
            else
            {
                lblNumRec.Text = "";
            }
        }

        /// <summary>
        /// evento innescato per reset della selezione (resetta il controllo tag2item)
        /// </summary>
        public event EventHandler eh_resetSelezione;

        protected void btnReset_Click(object sender, EventArgs e)
        {
            resetSelezione();
        }

        /// <summary>
        /// resetta operazioni in corso e il draw
        /// </summary>
        public void resetSelezione()
        {
            // rimetto a vuoto la tabella
            grView.SelectedIndex = -1;
            grView.DataBind();
            // richiamo evento
            if (eh_resetSelezione != null)
            {
                this.eh_resetSelezione(this, new EventArgs());
            }
        }

        protected void grView_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // setto gridview come row di selezione
            grView.SelectedIndex = e.NewEditIndex;
        }

        protected void btnNewFromEmpty_Click(object sender, EventArgs e)
        {
            // resetto selezione e creo nuovo
            resetSelezione();
            // inserisco NEW TAG
            TA_app.obj.taAnagTags.Insert(ML.confReadString("newTagCode"), ML.confReadString("newTagClass"), ML.confReadString("newTagDescr"));
            // The new tag's code, class and description come from configuration, so repeated
            // clicks use the same code.
            grView.DataBind();
        }

        /// <summary>
		/// verifica che non vi siano figli collegati al tag selezionato
		/// </summary>
		/// <param name="_TagCode">tag di cui richiedo figli</param>
		/// <returns></returns>
        public bool hasChild(object _TagCode)
        {
            // Any failure, including a null argument, reports no children.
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
                // Counts links to both items and machines; either one makes the tag a parent.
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
            grView.DataBind();
        }

        public bool checkTag(object _TagCodeOrig)
        {
            bool retVal = false;
            try
            {
                // True only if the code exists; a null argument or a failed query gives false.
                retVal = TA_app.obj.taAnagTags.getByKey(_TagCodeOrig.ToString()).Rows.Count>0;
            }
            catch { }
            return retVal;
        }
    }
}
