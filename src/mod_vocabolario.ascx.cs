using System;
using System.Web.UI.WebControls;
using SteamWare;
using SteamWare.DataWrap;
using SteamWare.memLayer;

/// <summary>
/// gestore del pannello di selezione
/// </summary>
public class mod_vocabolario : SteamWare.UserControl
{
    #region controlli

    protected GridView grView;
    protected Label lblNumRec;
    protected ObjectDataSource ods;
    protected Button btnNewLemma;
    protected TextBox txtNewLemma;

    #endregion

    #region control-logic

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // setto i bottoni
        if ( !Page.IsPostBack )
        {
            // eseguo la traduzione statica dei bottoni
            // tradozione dei bottoni
            btnNewLemma.Text = user_std.UtSn.Traduci("btnNewLemma");
            txtNewLemma.Text = "";   
        } // fine if postback
    } // fine sub



    #endregion

    #region eventi e gestori

    protected void btnNewLemma_Click(object sender, EventArgs e)
    {
        // chiamo funzione unica...
        creaNuovoLemma();
    } // fine sub

    private void creaNuovoLemma()
    {
        // se non vuoto...
        if (txtNewLemma.Text.Trim() != "")
        {
            // creo il nuovo record...
            DW.creaNuovoLemmaVoc(txtNewLemma.Text.Trim());
            // memorizzo il valore cercato...
            ML.setSessionVal("valoreCercato", txtNewLemma.Text.Trim() );
            // giro...
            txtNewLemma.Text = "";

            // resetto la vocabolario dati...
            DW.resetVocabolario();

            // rinculo...
            Response.Redirect(user_std.pagCorrente);
        } // fine if
    } // fine metodo pubblico


    /// <summary>
    /// result-size da settare...
    /// </summary>
    public int pageSize
    {
        get { return grView.PageSize; }
        set { grView.PageSize = value; }
    }

    /// <summary>
    /// traduco le intestazioni del gridview
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void grView_DataBound(Object sender, EventArgs e)
    {
        // nel caso ho la traduzione da fare...
        if (grView.Rows.Count > 0)
        {
            foreach (TableCell cella in grView.HeaderRow.Cells)
            {
                // provo a tradurre se è una colonna con l'etichetta
                try
                {
                    LinkButton currCtrl = (LinkButton)cella.Controls[0];
                    currCtrl.Text = traduci(currCtrl.Text);
                }
                    // in caso di eccezione lo ignoro (è una colonna senza ctrl..uso l-title)
                catch
                {
                    
                }
            } // fine foreach

            // aggiorno il numero dei record...
            int numTot = grView.Rows.Count + (grView.PageSize * (grView.PageCount - 1));
            lblNumRec.Text = string.Format("{0} ({1})", grView.Rows.Count, numTot);
        }
        else
        {
            // ripulitura...
            lblNumRec.Text = "";
        } // fine if
    } // fine sub

    protected void btnReset_Click(object sender, EventArgs e)
    {
        resetSelezione();
    } // fine metodo

    protected void grView_SelectedIndexChanged(Object sender, EventArgs e)
    {
        selezionatoValore();
    } // fine funz

    /// <summary>
    /// memorizza il valore selezionato
    /// </summary>
    private void selezionatoValore()
    {
        // inserco il lemma selezionato...
        ML.setSessionVal("lemma_sel", grView.SelectedDataKey.Values[1]);
        // scateno evento
        if (eh_selezioneValore != null)
            eh_selezioneValore(this, new EventArgs());
    } // fine funz

    protected void grView_RowEditing(object sender, GridViewEditEventArgs e)
    {
        // considero il pulsante come selezione valore...
        grView.SelectedIndex = e.NewEditIndex;
        // Editing a row also counts as choosing it, so listeners fire.
        selezionatoValore();
    } // fine sub

    /// <summary>
    /// The cached vocabulary is rebuilt after a change so new translations take effect.
    /// </summary>
    protected void ods_Updated(object sender, ObjectDataSourceStatusEventArgs e)
    {
        // resetto la vocabolario dati...
        DW.resetVocabolario();
        selezionatoValore();
    } // fine sub

    /// <summary>
    /// fa reset della selezione
    /// </summary>
    public void resetSelezione()
    {
        // svuoto val
        ML.emptySessionVal("lemma_sel");
        // reset
        grView.SelectedIndex = -1;
        grView.DataBind();

        // evento standard
        if (eh_resetSelezione != null)
            eh_resetSelezione(this, new EventArgs());
    } // fine funz

    /// <summary>
    /// Same refresh after an insert as after an update, with a row selected.
    /// </summary>
    protected void ods_Inserted(Object sender, ObjectDataSourceStatusEventArgs e)
    {
        // resetto la vocabolario dati...
        DW.resetVocabolario();
        if (grView.SelectedDataKey != null) selezionatoValore();
    } // fine sub
    #endregion

    #region eventi

    public event EventHandler eh_selezioneValore;
    public event EventHandler eh_resetSelezione;

    #endregion

} // fine classe
