/*
 * Shows priority records in a paged GridView and adds new ones. Resetting clears the selection,
 * rebinds and raises eh_resetSelezione for the host. The new-record button appends a priority
 * after the current highest index, using a configured description.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SteamWare;

public class mod_priorita : SteamWare.ApplicationUserControl
{
    protected GridView grView;
    protected Label lblNumRec;
    protected ObjectDataSource ods;

    public event EventHandler eh_resetSelezione;

    protected void grView_DataBound(object sender, EventArgs e)
    {
        // traduzione LKbtn
        if (grView.Rows.Count > 0)
        {
            // Header cells without a LinkButton throw on the cast and are skipped by the empty
            // catch.
            foreach (TableCell tc in grView.HeaderRow.Cells)
            {
                try
                {
                    LinkButton lnkBtn = (LinkButton)tc.Controls[0];
                    lnkBtn.Text = traduci(lnkBtn.Text);
                }
                catch { }
            }

            // visualizzazione num record
            int _numRecordsTotali = grView.Rows.Count + ((grView.PageSize) * (grView.PageCount - 1));
            // The total assumes every other page is full. With 10 rows on page 1 of 3 and a page
            // size of 10, it gives 30 even if the last page holds only 4 rows, hence the "~".
            lblNumRec.Text = string.Format("{0} records of ~ {1}", grView.Rows.Count, _numRecordsTotali);
        }
        else
        {
            lblNumRec.Text = "";
        }
    }

    protected void btnReset_Click(object sender, EventArgs e)
    {
        resetSelezione();
    }

    public void resetSelezione()
    {
        grView.SelectedIndex = -1;
        grView.DataBind();
        if (eh_resetSelezione != null) eh_resetSelezione(this, new EventArgs());
    }

    protected void grView_RowEditing(object sender, GridViewEditEventArgs e)
    {
        grView.SelectedIndex = e.NewEditIndex;
    }

    protected void btnNewFromEmpty_Click(object sender, EventArgs e)
    {
        resetSelezione();

        // faccio inserimento nuova priorità
        GIM_data.DS_applicazioneTableAdapters.AnagPrioritaTableAdapter ta = new GIM_data.DS_applicazioneTableAdapters.AnagPrioritaTableAdapter();

        // idx priorità
        int _nuovoIdx = 1;
        try
        {
            // If the query or the read of .Value throws, the index stays 1 and the error is only
            // logged, so the insert still runs.
            _nuovoIdx = ta.getMaxPriorita().Value + 1;
        }
        catch
        {
            logger.lg.scriviLog("Errore nel recupero del max idx di prorità", SteamWare.tipoLog.errore);
        }

        // descrizione
        string _descrizione = memLayer.ML.confReadString("newPriorita");

        ta.Insert(_nuovoIdx, _descrizione, "semaforoVerde");

        grView.DataBind();
    }
}
