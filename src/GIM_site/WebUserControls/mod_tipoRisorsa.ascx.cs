/*
 * Shows resource types in a paged grid, translating the captions of sortable headers and showing
 * an approximate record count. It also lets the user reset the selection or add a placeholder row.
 * resetSelezione clears the selection, rebinds and raises eh_resetSelezione. The new-row button
 * calls it before inserting, so the new row appears with nothing selected.
 */
using GIM_data;
using System;
using System.Linq;
using System.Web.UI;
using Microsoft.AspNet.FriendlyUrls;
using System.Web.UI.WebControls;
using SteamWare.memLayer;
using SteamWare;

namespace GIM_site.WebUserControls
{
    public class mod_tipoRisorsa : ApplicationUserControl
    {
        protected GridView grView;
        protected Label lblNumRec;
        protected ObjectDataSource ods;

        protected void grView_DataBound(object sender, EventArgs e)
        {
            if (grView.Rows.Count > 0)
            {
                // ripulisco eventuali tag titoli colonne
                foreach (TableCell myCell in grView.HeaderRow.Cells)
                {
                    try
                    {
                        // Only sortable columns have a LinkButton in the header; for other cells
                        // the failed cast is swallowed and the caption stays as is.
                        LinkButton myLink = (LinkButton)myCell.Controls[0];
                        myLink.Text = traduci(myLink.Text);
                    }
                    catch { }
                }
                // aggiorno header NumRecord
                int maxRec = grView.Rows.Count + (grView.PageSize * (grView.PageCount - 1));
                // The estimate assumes full earlier pages: with 6 rows, PageSize 20 and 3 pages it
                // shows 6 + 20*2 = 46, which is exact only on the last page.
                lblNumRec.Text = string.Format("{0} records of ~ {1}", grView.Rows.Count, maxRec);
            }
            else
            {
                lblNumRec.Text = "";
            }
        }


        /// <summary>
		/// evento innescato per reset della selezione
		/// </summary>
        public event EventHandler eh_resetSelezione;

        protected void btnReset_Click(object sender, EventArgs e)
        {
            // resetto la selezione
            resetSelezione();
        }

        /// <summary>
        /// resetta operazioni in corso e il draw
        /// </summary>
        public void resetSelezione()
        {
            // rimetto a vuoto la tabella
            grView.SelectedIndex = -1;
            // Rebinding after clearing SelectedIndex redraws the grid with no highlighted row
            // before subscribers are notified.
            grView.DataBind();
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
            // A local table adapter is created here instead of going through a shared adapter
            // instance.
            GIM_data.DS_applicazioneTableAdapters.AnagTipoRisorsaTableAdapter taAnag = new GIM_data.DS_applicazioneTableAdapters.AnagTipoRisorsaTableAdapter();
            // The placeholder row uses fixed values plus the configuration value "newValuta". The
            // DataBind that follows is what makes the row appear in the grid.
            taAnag.insertQuery("--NEW--", "NR", "Description", ML.confReadString("newValuta"));
            grView.DataBind();
        }
    }
}
