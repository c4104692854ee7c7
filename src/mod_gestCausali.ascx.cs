/*
 * Manages a grid of causes that is filtered by machine family. On the first request, the family
 * filter mod_filtroFam gets odsFam as its data source. The grid's DataBound handler translates
 * header links and shows an approximate record count. Deletes reported by the data source raise
 * eh_delValore, and isDeletable decides per row whether a cause may be removed. A new cause is
 * inserted for the currently filtered family, using a description read from configuration.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GIM_data;
using SteamWare;
using SteamWare.memLayer;
using static SteamWare.user_std;


public partial class mod_gestCausali : SteamWare.ApplicationUserControl
{
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
// specifics
        if (!Page.IsPostBack)
        {
            mod_filtroFam.ods = odsFam;
        }
    }
    protected void grView_DataBound(Object sender, EventArgs e)
    {
        // tiene memoria di numero records in datagrid
        if (grView.Rows.Count > 0)
        {// traduce titoli
            foreach (TableCell tab in grView.HeaderRow.Cells)
            {
                try
                {
                    // Header cells whose first control is not a LinkButton fail the cast and are
                    // left untranslated.
                    LinkButton _link = (LinkButton)tab.Controls[0];
                    _link.Text = traduci(_link.Text);
                }
                catch
                {
                }
            }
        // riempie conta dati
            Int32 numRec = grView.Rows.Count + grView.PageSize * (grView.PageCount - 1);
            // The estimate treats every earlier page as full: 7 rows on a 10-row page with 3 pages
            // gives 7 + 10*2 = 27, exact only on the last page.
            lblNumRec.Text = String.Format("{0} records of ~ {1}", grView.Rows.Count, numRec);
        }
        else
        {
            lblNumRec.Text = "";
        }
    }

    // delete
    public event EventHandler eh_delValore;

    protected void ods_Deleted(object sender, ObjectDataSourceStatusEventArgs e)
    {
        // lancia evento di delete su elemento
        if (eh_delValore != null)
        {
            eh_delValore(this, new EventArgs());
        }
    }

    // richiama controllo DataGrid
    public void doUpdate() {
        grView.DataBind();
    }

    // verifica cancellabilità
    public Boolean isDeletable(Object idxCausale)
    {
        // A cause is deletable only if the user can write and getByIdxCausale finds no rows for
        // it; any lookup error leaves the result false.
        Boolean result = isWritable();
        if (result)
        {
            result = false;
            try
            {
// definisco numero di strutture come figli del record puntato
                if (TA_app.obj.taInterventiMtz.getByIdxCausale(Convert.ToInt32(idxCausale)).Rows.Count == 0)
                {
                    result = true;
                }
            }
            catch
            { }
        }
        return result;
    }

      protected void btnNewFromEmpty_Click(object sender, EventArgs e)
    {
        resetSelezione();
        // valoreInt is 0 when the family filter is unchecked, so the new cause then gets family
        // index 0.
        Int32 idxfamMacc = mod_filtroFam.valoreInt;
        String descr =ML.confReadString("newCausale") ;
        TA_app.obj.taAnagCau.Insert(idxfamMacc,descr,true);
        grView.DataBind();
    }

    public void resetSelezione() {
        grView.SelectedIndex = -1;
        grView.DataBind();
    }

    protected void btnReset_Click(object sender, EventArgs e)
    {
        resetSelezione();
    }
}
