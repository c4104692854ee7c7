using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using AjaxControlToolkit;

using SteamWare;
using SteamWare.memLayer;
using static TA_app;

/// <summary>
/// gestore del pannello di selezione
/// </summary>
[ValidationProperty("valore")] 
public class mod_selettore_ajax : ApplicationUserControl
{
    #region controlli

    /// <summary>
    /// Popup extender that takes the selected value on commit; it is enabled only in Edit view.
    /// </summary>
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected AjaxControlToolkit.PopupControlExtender pce;
    protected AjaxControlToolkit.PopupControlExtender pce2;
    protected System.Web.UI.WebControls.TextBox txtSelValue;
    protected System.Web.UI.WebControls.Label lblDescr;
    protected System.Web.UI.WebControls.Panel pnlSelettore;
    protected System.Web.UI.UpdatePanel updPnl1;
    protected System.Web.UI.WebControls.Label lblCerca;
    protected System.Web.UI.WebControls.TextBox txtCerca;
    protected System.Web.UI.WebControls.Button btnCerca;
    protected System.Web.UI.WebControls.CheckBox chkOpzione;
    protected System.Web.UI.WebControls.GridView grView;
    protected System.Web.UI.WebControls.Label lblNumRec;
    protected System.Web.UI.WebControls.ObjectDataSource ods;

    #endregion

    #region variabili di stato

    /// <summary>
    /// Set by setCheck when the selector type is Users or TeUsers; traduciObj reads it to decide
    /// whether to refresh the checkbox.
    /// </summary>
    protected bool _chkVisibile = false;

    /// <summary>
    /// definisce se il valore del selettore è visibile a video...
    /// </summary>
    protected bool _isValueVisible = false;

    /// <summary>
    /// variabile di processo gestione cambio tipo
    /// </summary>
    protected bool _cambioTipo = false;

    /// <summary>
    /// valore di primo livello
    /// </summary>
    protected string _val1;

    /// <summary>
    /// valore di secondo livello
    /// </summary>
    protected string _val2;

    /// <summary>
    /// tipo di selettore corrente
    /// </summary>
    protected tipoSelettore _tipoSelettore;

    /// <summary>
    /// oggetto di tipo selettore da usare
    /// </summary>
    public tipoSelettore tipo
    {
        get { return _tipoSelettore; }
        // Assigning the type also recomputes _chkVisibile, so set it before traduciObj or
        // bindControlli run.
        set
        {
            _tipoSelettore = value;

            // fixo il check da visualizzare...
            setCheck();
        } // fine set
    } // fine property

    protected string _conditio = "";

    /// <summary>
    /// definisce la condizione di sel per il vocabolario da usare...
    /// </summary>
    public string conditio
    {
        get { return _conditio; }
        // Each assignment replaces all select parameters of ods with a single "where" fragment.
        // Single quotes are doubled, so O'Neil becomes O''Neil inside the literal.
        set
        {
            _conditio = value;
            // se non è * setto il parametro nell'ods...
            if (_conditio != "")
            {
                ods.SelectParameters.Clear();
                ods.SelectParameters.Add("where",
                                         string.Format(" conditio = '{0}' ", (_conditio ?? "").Replace("'", "''")));
            }
            else
            {
                // An empty condition selects the rows whose conditio is the literal '*'. It does
                // not select every row.
                ods.SelectParameters.Clear();
                ods.SelectParameters.Add("where", " conditio = '*' ");
            } // fine if
        } // fine set
    } // fine property

    #endregion

    #region stato

    protected selettori _selettori = new selettori();
    protected string _targetControl = "";

    #endregion

    #region control-logic

    /// <summary>
    /// The checkbox is refreshed on every load. The search session value is cleared only on the
    /// first request, so a search survives postbacks but not a fresh visit.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // aggiorno il checkbox dei tre-livelli
        updateChkOpzione();
        // ripulisco le ricerche se non postback...
        if (!Page.IsPostBack)
        {
            // svuoto la ricerca...
            ML.emptySessionVal(searchSessionName);
        } // fine if

    } // fine sub

    /// <summary>
    /// traduco gli oggetti grafici
    /// </summary>
    protected override void traduciObj()
    {
        base.traduciObj();
        lblCerca.Text = traduci("lblCerca");
        btnCerca.Text = traduci("search");
        // aggiorno sempre il valore di visibilità della check...
        if (_chkVisibile)
        {
            updateChkOpzione();
        } // fine if visibile
    } // fine sub

    /// <summary>
    /// Init runs before Load, so the saved search text and the filter parameter are in place before
    /// the grid binds.
    /// </summary>
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        if (!Page.IsPostBack)
        {
            _val1 = "";
            _val2 = "";

            // logiche di visibilità
            if (vistaModulo == tipoVistaMod.Edit)
            {
                // Restore the search text first, then attach the session filter parameter to ods.
                setSearchValue();
                impostaCampoRicerca();
                pce.Enabled = true;
                pce2.Enabled = true;
                lblDescr.CssClass = "txtLink";
            }
            else if (vistaModulo == tipoVistaMod.Base)
            {
                // Base view turns off both popups, so the description is shown as plain text.
                pce.Enabled = false;
                pce2.Enabled = false;
                lblDescr.CssClass = "txtValue";
            } // fine if
            traduciObj();
        } // fine if 
    }

    /// <summary>
    /// controllo se ho valori in sessione x ricerca
    /// </summary>
    private void setSearchValue()
    {
        // The search text is copied back only when a session value exists; otherwise txtCerca
        // keeps its current text.
        if (ML.isInSessionObject(searchSessionName))
        {
            testoRicerca = ML.StringSessionObj(searchSessionName);
        } // fine if in sessione
    }

    /// <summary>
    /// imposto il campo ricerca come parametro per il datasource
    /// </summary>
    private void impostaCampoRicerca()
    {
        // The filter placeholder reads the search text straight from session. If no session value
        // exists it falls back to "*".
        SessionParameter SP = new SessionParameter();
        SP.SessionField = searchSessionName;
        SP.Name = searchSessionName;
        SP.DefaultValue = "*";
        ods.FilterParameters.Clear();
        ods.FilterParameters.Add(SP);
    }

    #endregion

    #region proprietà gestione

    /// <summary>
    /// effettua claculation del nome completo del valore per memorizzazione in sessione
    /// </summary>
    protected string searchSessionName
    {
        // The key depends on the selector type, so a Users search and a TeUsers search are stored
        // apart. Switching type through fixChkOds also switches which search applies.
        get { return string.Format("ricerca_{0}", _tipoSelettore); }
    }

    /// <summary>
    /// gestisce il valore del testo da mettere in ricerca
    /// </summary>
    protected string testoRicerca
    {
        get { return txtCerca.Text.Trim(); }
        set { txtCerca.Text = value; }
    }

    /// <summary>
    /// handler chk-opzione cambia stato...
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void chkOpzione_CheckedChanged(object sender, EventArgs e)
    {
        // fix-su query per estrazione
        fixChkOds();

    } // fine sub

    /// <summary>
    /// effettua sel visibilità check
    /// </summary>
    protected void setCheck()
    {
        // Only the two user types show the hierarchy checkbox.
        switch (_tipoSelettore)
        {
            case tipoSelettore.Users:
            case tipoSelettore.TeUsers:
                _chkVisibile = true;
                break;
            default:
                _chkVisibile = false;
                break;
        }     
    } // fine sub

    /// <summary>
    /// calcola visibilità messaggio check
    /// </summary>
    protected void updateChkOpzione()
    {
        switch (_tipoSelettore)
        {
            case tipoSelettore.Users :
            case tipoSelettore.TeUsers :
                // in questo caso è visibile...
                chkOpzione.Visible = true;
                // traduco
                chkOpzione.Text = traduci("chkSoloGer");

                // se sono in modalità te-utenti setto la check..
                if (_tipoSelettore == tipoSelettore.TeUsers)
                {
                    // The checkbox is only ever set to checked here, never cleared. For TeUsers it
                    // stays checked on every load.
                    chkOpzione.Checked = true;
                } // fine if
                break;
            default  :
                // non deve essere visibile, sempre...
                chkOpzione.Visible = false;
                break;
        } // fine switch
    } // fine sub

    /// <summary>
    /// aggiorna la label in base al valore del txtSelValue
    /// </summary>
    protected void aggiornaLabelDaValore()
    {
        // "-" is shown when there is no value or when no row of the data source matches it.
        string rVal = "-";

        // se necessario aggiorno il label
        if (txtSelValue.Text != "")
        {
            // cerco nel datasource
            DataView DV = (DataView)ods.Select();
            // The filter runs on the whole unpaged select result, so the label is found even if
            // the row is not on the current grid page. Quotes are doubled as in conditio.
            DV.RowFilter = string.Format("value = '{0}'", txtSelValue.Text.Replace("'", "''"));

            // estraggo risultati
            try
            {
                // When no row matches, Rows[0] throws; the catch leaves rVal at "-".
                rVal = DV.ToTable().Rows[0]["label"].ToString();
            }
            catch
            {
                // nulla da fare...
            } // fine try-catch
        } // fine if

        // setto il label
        lblDescr.Text = rVal;
    } // fine sub

    /// <summary>
    /// da valore multiplo val1#val2, costruisce il valore da mettere in txt..
    /// </summary>
    private void aggiornaDaValMulti()
    {
        // verifico cosa ho da fare...
        if (val1 != "" && val1 != null)
        {
            // seconda parte check
            if (val2 != "" && val2 != null && val2 != "na")
            {
                // sono a due livelli, quindi valorizzo di conseguenza...
                txtSelValue.Text = String.Format("{0}#{1}", val1, val2);
                // aggiorno anche la label...
                aggiornaLabelDaValore();
            }
            else
            {
                // sono solo al primo livello...
                txtSelValue.Text = val1;
                // aggiorno anche la label...
                aggiornaLabelDaValore();
            } // fine if
        } // fine if
    }

    /// <summary>
    /// binda i controlli presenti
    /// </summary>
    protected override void bindControlli()
    {
        // fixChkOds can rebind the grid for user types; fixOds then sets the select method for
        // every type.
        base.bindControlli();
        // di default mi muovo sul parametro di default...
        // calcolo query selezione valore
        fixChkOds();

        // fix ods
        fixOds();
    }

    /// <summary>
    /// determina la query x estrazione utenti gerarchia o tutti...
    /// </summary>
    protected void fixChkOds()
    {
        // The checkbox state alone decides between the two user types: checked gives TeUsers,
        // unchecked gives Users.
        if (_tipoSelettore == tipoSelettore.Users || _tipoSelettore == tipoSelettore.TeUsers)
        {
            if ( chkOpzione.Checked )
            {
                // Changing the type here also changes searchSessionName, so the search key moves
                // with it.
                _tipoSelettore = tipoSelettore.TeUsers;
            }
            else
            {
                _tipoSelettore = tipoSelettore.Users;
            } // fine if

            // ripristino lo stato del gridview...
            fixOds();

            // x sicurezza riparto da capo...
            grView.PageIndex = 0;
            // aggiorno listato...;
            grView.DataBind();
        } // fine if

    } // fine sub

    /// <summary>
    /// fissa che dataview usare...
    /// </summary>
    protected void fixOds()
    {
        // di default mi muovo sul parametro di default...
        string usaMetodo = "";
        // il metodo di default
        switch (_tipoSelettore)
        {
            // Any type not listed leaves the method empty, so ods has no select method for it.
            case tipoSelettore.CDC:
                usaMetodo = "getSelAllCdC";
                break;
            case tipoSelettore.Impianti:
                usaMetodo = "getSelImpianti";
                break;
            case tipoSelettore.Macchine:
                usaMetodo = "getSelMacchine";
                break;
            case tipoSelettore.Users:
                usaMetodo = "getSelAllUsers";
                break;
            case tipoSelettore.TeUsers:
                usaMetodo = "getSelUsersGer";
                break;
        } // fine switch

        // calcolo metodo da usare...
        ods.SelectMethod = usaMetodo;
    } // fine sub

    #endregion

    #region eventi e gestori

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

                } // fine try-catch
            } // fine loop

            // aggiorno il numero dei record...
            int numTot = grView.Rows.Count + (grView.PageSize*(grView.PageCount - 1));
            lblNumRec.Text = string.Format("{0} records of ~ {1}", grView.Rows.Count, numTot);
        }
        else
        {
            // ripulitura...
            lblNumRec.Text = "";
        } // fine if
    } // fine sub


    /// <summary>
    /// handler cambio pagina su gridview
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void grView_PageIndexChanged(Object sender, EventArgs e)
    {
        // Clear the selection so the same row index on the new page is not shown as selected.
        grView.SelectedIndex = -1;
    } // fine sub


    /// <summary>
    /// handler cambio testo ricerca
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void txtCerca_TextChanged(object sender, EventArgs e)
    {
        // ripristino selezione
        grView.SelectedIndex = -1;

        // eseguo ricerca
        ML.setSessionVal(searchSessionName, txtCerca.Text);
        // The session value must be written before the filter parameter is rebuilt, because the
        // parameter reads it.
        impostaCampoRicerca();
        // fix chk
        fixChkOds();

        // fix ods
        fixOds();

    } // fine sub

    /// <summary>
    /// btn old-style
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    /// <returns></returns>
    protected void grView_SelectedIndexChanged(Object sender, EventArgs e)
    {
        // recupero valore e descrizione
        string sValue = grView.SelectedValue.ToString();
        // Cell 2 is taken as the description column; this depends on the column order in the
        // markup.
        lblDescr.Text = grView.SelectedRow.Cells[2].Text;

        // aggiorno pannello
        UpdatePanel1.Update();

        // faccio lo scollegamento dall'extender...
        pce.Commit(sValue);
        // The second extender receives the description, while the first receives the value.
        pce2.Commit(grView.SelectedRow.Cells[2].Text);

        // verifico se ho val-multi..
        if (sValue.IndexOf('#') > -1)
        {
            // Only the first two parts are used. For "12#34#5" val1 is 12 and val2 is 34. Each
            // assignment rewrites txtSelValue.
            string[] parts = sValue.Split('#');
            // valor1
            val1 = parts[0];
            // valor2
            val2 = parts[1];
        }

        // Raised after both commits, so handlers see the updated val1 and val2.
        if (eh_selDone != null)
            eh_selDone(this, new EventArgs());
        // fine metodo 1
    } // fine btn



    /// <summary>
    /// reset del valore selezionato
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        // reset var
        grView.SelectedIndex = -1;
        // ripristino box ricerca...
        testoRicerca = "";
        // eseguo ricerca
        ML.emptySessionVal(searchSessionName);
    }

    #endregion

    #region metodi operativi

    /// <summary>
    /// Esegue update...
    /// </summary>
    public void doUpdate()
    {
        // ripulisco stato della ricerca...
        ML.emptySessionVal(searchSessionName);
        // Empty the session first so setSearchValue finds nothing and the text box stays empty.
        testoRicerca = "";
        setSearchValue();
        impostaCampoRicerca();
        // aggiorno check messagggio...
        updateChkOpzione();
        // forzo query
        fixOds();
        // Rebuilds txtSelValue and the label from val1 and val2 only if val1 is set.
        aggiornaDaValMulti();
        // aggiorno listato...;
        grView.PageIndex = 0;
        grView.DataBind();
    } // fine funz

    #endregion

    #region proprietà di esposizione

    /// <summary>
    /// definisce/restituisce il valore selezionato...
    /// </summary>
    public string valore
    {
        get { return txtSelValue.Text; }
        set
        {
            // Setting the value also queries the data source to refresh the label.
            txtSelValue.Text = value;

            // sistemo anche la label da mostrare
            aggiornaLabelDaValore();
        } // fine setV
    } // fine prop

    /// <summary>
    /// valore di selezione primo livello...
    /// </summary>
    public string val1
    {
        get { return _val1; }
        set
        {
            // Each half triggers a rebuild. Setting val1 before val2 briefly writes the one-level
            // value, then the two-level one.
            _val1 = value;
            aggiornaDaValMulti();
        }

    } // fine prop

    /// <summary>
    /// valore di seconda-livello...
    /// </summary>
    public string val2
    {
        get { return _val2; }
        set
        {
            _val2 = value;
            aggiornaDaValMulti();
        }
    } // fine prop


    /// <summary>
    /// Definisce se il valore del selettore è visibile o meno
    /// </summary>
    public bool isValueVisible
    {
        // Only stored here; nothing in this class reads it.
        get { return _isValueVisible; }
        set { _isValueVisible = value; }
    } // fine prop

    #endregion

    /// <summary>
    /// eventi
    /// </summary>
    public event EventHandler eh_selDone;

}
