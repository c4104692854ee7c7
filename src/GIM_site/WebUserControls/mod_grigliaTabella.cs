using System;
using System.Web.UI.WebControls;
using SteamWare;

namespace GIM_site.WebUserControls
{
    /// <summary>
    /// Base dei moduli "griglia di una tabella": intestazioni tradotte, conteggio record, aggiornamento.
    /// </summary>
    public class mod_grigliaTabella : ApplicationUserControl
    {
        protected GridView grView;
        protected Label lblNumRec;

        protected void grView_DataBound(object sender, EventArgs e)
        {
            if (grView.Rows.Count > 0)
            {
                foreach (TableCell myCell in grView.HeaderRow.Cells)
                {
                    LinkButton myLink = myCell.Controls.Count > 0 ? myCell.Controls[0] as LinkButton : null;
                    if (myLink != null) myLink.Text = traduci(myLink.Text);
                    else if (myCell.Text != "" && myCell.Text != "&nbsp;") myCell.Text = traduci(myCell.Text);
                }
                int maxRec = grView.Rows.Count + (grView.PageSize * (grView.PageCount - 1));
                lblNumRec.Text = string.Format("{0} records of ~ {1}", grView.Rows.Count, maxRec);
            }
            else
            {
                lblNumRec.Text = "";
            }
        }

        protected void grView_RowEditing(object sender, GridViewEditEventArgs e)
        {
            grView.SelectedIndex = e.NewEditIndex;
        }

        /// <summary>
        /// rilegge i dati della griglia
        /// </summary>
        public virtual void doUpdate()
        {
            grView.SelectedIndex = -1;
            // righe create prima: sotto Mono un DataBind che le crea ne avvia un secondo annidato
            var righe = grView.Controls;
            grView.DataBind();
        }
    }

    /// <summary>
    /// anagrafica tag: codice, classe, descrizione
    /// </summary>
    public class mod_anagTags : mod_grigliaTabella { }

    /// <summary>
    /// movimenti di magazzino (consumo ricambi) dell'intervento selezionato
    /// </summary>
    public class mod_MovMag2Int : mod_grigliaTabella { }

    /// <summary>
    /// anagrafica locazioni
    /// </summary>
    public class mod_anagLocazioni : mod_grigliaTabella { }
}
