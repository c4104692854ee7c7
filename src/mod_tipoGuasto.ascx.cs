using SteamWare;
using SteamWare.DataWrap;
using SteamWare.memLayer;
using static TA_app;
using GIM_data;
using GIM_data.DS_applicazioneTableAdapters;

/// <summary>
/// Gestisce il form di scelta dei tipi di guasto
/// </summary>
public class mod_tipoGuasto : ApplicationUserControl
{
    protected System.Web.UI.WebControls.GridView grView;
    protected System.Web.UI.WebControls.Label lblNumRec;
    protected System.Web.UI.WebControls.ObjectDataSource ods;

    /// <summary>
    /// Header cells without a LinkButton, which are unsortable columns, throw on the cast and keep
    /// their text.
    /// </summary>
    protected void grView_DataBound(object sender, System.EventArgs e)
    {
        // nel caso ho la traduzione da fare...
        if (grView.Rows.Count > 0)
        {
            foreach (System.Web.UI.WebControls.TableCell cella in grView.HeaderRow.Cells)
            {
                // provo a tradurre se è una colonna con l'etichetta
                try
                {
                    System.Web.UI.WebControls.LinkButton currCtrl =
                        (System.Web.UI.WebControls.LinkButton) cella.Controls[0];
                    currCtrl.Text = traduci(currCtrl.Text);
                }
                catch
                {
                } // fine try-catch
            } // fine foreach

            // aggiorno il numero dei record...
            int numTot = grView.Rows.Count + (grView.PageSize*(grView.PageCount - 1));
            // Approximate total that assumes full pages, as in the selector.
            lblNumRec.Text = string.Format("{0} records of ~ {1}", grView.Rows.Count, numTot);
        }
        else
        {
            // ripulitura...
            lblNumRec.Text = "";
        } // fine if
    } // fine sub

    protected void btnReset_Click(object sender, System.EventArgs e)
    {
        resetSelezione();
    } // fine metodo

    /// <summary>
    /// eventi
    /// </summary>
    public event System.EventHandler eh_resetSelezione;

    public void resetSelezione()
    {
        // reset
        grView.SelectedIndex = -1;
        // Rebind so the cleared selection is drawn before listeners react.
        grView.DataBind();

        // evento standard
        if (eh_resetSelezione != null)
            eh_resetSelezione(this, new System.EventArgs());
    } // fine funz

    protected void grView_RowEditing(object sender, System.Web.UI.WebControls.GridViewEditEventArgs e)
    {
        // aggiorno la seleziona corrente in base al record da editare...
        grView.SelectedIndex = e.NewEditIndex;
    } // fine sub


    protected void btnNewFromEmpty_Click(object sender, System.EventArgs e)
    {
        // Clear the selection first so the new row is not confused with a previously selected one.
        resetSelezione();
        // creo nuovo record...
        AnagTipoGuastoTableAdapter adapt = new AnagTipoGuastoTableAdapter();
        // The new fault type takes its initial text from the "newTipoGuasto" setting.
        adapt.Insert(ML.confReadString("newTipoGuasto") );
        grView.DataBind();
    } // fine sub
} // fine classe
