using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SteamWare;

/// <summary>
/// Modulo di selezione macchine/impianti... accoppiato a GridView
/// </summary>
[ValidationPropertyAttribute("valore")]
public class mod_selettore : SteamWare.ApplicationUserControl
{
    #region "variabili di appoggio..."
    /// <summary>usato internamente per sapere se chk Visisbile (x ake tipi)</summary>
    protected bool _chkVisibile = false;

    /// <summary>
    /// usato internamente per sapere se valore selezionate è visibile su testo (per figli)
    /// </summary>
    protected bool _isValueVisible;

    /// <summary>
    /// chiavi di routing...
    /// </summary>
    protected selettori _selettori = new selettori();
    /// <summary>
    /// Holds the id of the control tied to this selector.
    /// </summary>
    protected string _targetControl = "";

    /// <summary>
    /// filtro specifico condizionale esterno
    /// </summary>
    protected string _conditio = "";

    /// <summary>
    /// flag interno che rileva se è stato cambiato il tipo selettore dall'esterno (ho cambiato tab...)
    /// </summary>
    protected bool _cambioTipo;

    /// <summary>valore della selezione + valore vuoto x inserimenti multipli...</summary>
    protected string _valoreFull;

    /// <summary>valore singolo</summary>
    protected string _val1;

    /// <summary>valore singolo 2...</summary>
    protected string _val2;

    /// <summary>tipo selezione</summary>
    protected tipoSelettore _tipoSelettore;

    protected Label lblCerca;
    protected TextBox txtCerca;
    protected Button btnCerca;
    protected CheckBox chkOpzione;
    protected GridView grView;
    protected Label lblNumRec;
    protected ObjectDataSource ods;
    #endregion

    #region "eventi custom"
    /// <summary>
    /// evento scatenato di riavvenuta selezioen completata...
    /// </summary>
    public event EventHandler eh_selDone;
    #endregion

    #region "construttore + test back"
    /// <summary>
    /// parte base...
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        // verifiche x smistare ODS (firstLoad e!postBack)... 
        // 1st checkbox se visibile (only per pers)
        updateChkOpzione();

        // richiamo ODS da variabile.., x 1st = !PostBack
        if (!this.Page.IsPostBack)
        {
            // svuoto
            memLayer.ML.emptySessionVal(searchSessionName);
        }
    }
    #endregion

    #region "fixing x traduz.. e gestione cambio..."
    protected override void traduciObj()
    {
        base.traduciObj();

        lblCerca.Text = this.traduci("lblCerca");
        btnCerca.Text = this.traduci("search");
        // se visibile chkbox opzione, tradotto accoppiato...
        if (_chkVisibile)
        {
            updateChkOpzione();
        }
    }

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        if (!this.Page.IsPostBack)
        {
            // 1a volta che carico vuoto...
            _val1 = ""; _val2 = "";
            // traduzione labels...
            traduciObj();
        }

        // smistamento qui in base a modo di lavoro...
        if (this.vistaModulo == tipoVistaMod.inserimento)
        {
            // riprendo valore in memoria..
            setSearchValue();
            // impost ods... SearchSession!
            impostaCampoRicerca();
        }
    }

    private void setSearchValue()
    {
        // controllo valore di ricerca in memoria x passare in ods, ke inizia con empty x breve...
        if (memLayer.ML.isInSessionObject(searchSessionName))
        {
            testoRicerca = memLayer.ML.StringSessionObj(searchSessionName);
        }
    }

    /// <summary>
    /// ricollega campo filtro x ods di ricerca...
    /// </summary>
    private void impostaCampoRicerca()
    {
        SessionParameter searchSess = new SessionParameter();
        searchSess.SessionField = searchSessionName;
        searchSess.Name = searchSessionName;
        // With no session value the filter gets "*".
        searchSess.DefaultValue = "*";

        // imposto collegamento filtro projData x ods
        ods.FilterParameters.Clear();
        ods.FilterParameters.Add(searchSess);
    }
    #endregion


    #region "cambiamenti cosine del selettore"

    /// <summary>
    /// chiave di ricerca in sessione...
    /// </summary>
    protected string searchSessionName
    {
        get
        {
            // One key per selector type, for example "ricerca_macchine", so each type keeps its
            // own search.
            return string.Format("ricerca_{0}", this._tipoSelettore);
        }
    }

    /// <summary>
    /// testo di selezione...
    /// </summary>
    protected string testoRicerca
    {
        get
        {
            return txtCerca.Text.Trim();
        }
        set
        {
            txtCerca.Text = value;
        }
    }

    protected void chkOpzione_CheckedChanged(object sender, EventArgs e)
    {
        // ricambiamo tipo (se non ho parent fisso...)...
        fixChkOds();
    }
    #endregion

    #region "start transform"

    /// <summary>
    /// Only the two user types show the option checkbox.
    /// </summary>
    protected void setCheck()
    {
        if (this._tipoSelettore == tipoSelettore.utentiSoloGerarchici || this._tipoSelettore == tipoSelettore.utentiGerarchici)
        {
            this._chkVisibile = true;
        }
        else
        {
            this._chkVisibile = false;
        }
    }

    protected void updateChkOpzione()
    {

        if (this._tipoSelettore == tipoSelettore.utentiSoloGerarchici || this._tipoSelettore == tipoSelettore.utentiGerarchici)
        {
            // attivo...
            chkOpzione.Visible = true;
            chkOpzione.Text = this.traduci("chkSoloGer");
            if (this._tipoSelettore == tipoSelettore.utentiGerarchici)
            {
                // Checked only when the type is utentiGerarchici; it is never unchecked here.
                chkOpzione.Checked = true;
            }
        }
        else
        {
            chkOpzione.Visible = false;
        }
    }

    /// <summary>
    /// se fossimo in selezione multipla (ins/agg Utente)...
    /// </summary>
    private void aggiornaDaValMulti()
    {
        // se è una selezione multipla, ho già un valore in val1...
        if (val1 != "" && val1 != null)
        {
            // "na" counts as no second value.
            if (val2 != "" && val2 != null && val2 != "na")
            {
                // Rebuilds the combined value as "val1#val2", for example "12#7".
                _valoreFull = string.Format("{0}#{1}", val1, val2);
            }
            else
            {
                _valoreFull = val1;
            }
        }
    }

    protected override void bindControlli()
    {
        base.bindControlli();

        // updates...
        fixChkOds();
        fixOds();
    }

    protected void fixChkOds()
    {
        // verifiche x smistare ODS (firstLoad e!postBack)... 
        if (this._tipoSelettore == tipoSelettore.utentiSoloGerarchici || this._tipoSelettore == tipoSelettore.utentiGerarchici)
        {
            // The checkbox switches between the two user types, so the grid goes back to page 0
            // and rebinds with the new method.
            if (chkOpzione.Checked)
            {
                this._tipoSelettore = tipoSelettore.utentiGerarchici;
                fixOds();
            }
            else
            {
                this._tipoSelettore = tipoSelettore.utentiSoloGerarchici;
                fixOds();
            }
            // riaggiorno...
            grView.PageIndex = 0;
            grView.DataBind();
        }
    }

    protected void fixOds()
    {
        string _selMethod = "";
        // Types not listed leave SelectMethod empty.
        switch (this._tipoSelettore)
        {
            case tipoSelettore.cdc:
                _selMethod = "getSelAllCdC";
                break;
            case tipoSelettore.impianti:
                _selMethod = "getSelImpianti";
                break;
            case tipoSelettore.macchine:
                _selMethod = "getSelMacchine";
                break;
            case tipoSelettore.utentiSoloGerarchici:
                _selMethod = "getSelAllUsers";
                break;
            case tipoSelettore.utentiGerarchici:
                _selMethod = "getSelUsersGer";
                break;
        }
        ods.SelectMethod = _selMethod;
    }

    #endregion

    #region "eventi y navigazione"

    protected void grView_DataBound(object sender, EventArgs e)
    {
        if (grView.Rows.Count > 0)
        {
            // traduzione LKbtn
            foreach (TableCell tc in grView.HeaderRow.Cells)
            {
                try
                {
                    LinkButton lnkBtn = (LinkButton)tc.Controls[0];
                    lnkBtn.Text = this.traduci(lnkBtn.Text);
                }
                catch { }
            }

            // visualizzazione num record
            int _numRecordsTotali = grView.Rows.Count + ((grView.PageSize) * (grView.PageCount - 1));
            lblNumRec.Text = string.Format("{0} records of ~ {1}", grView.Rows.Count, _numRecordsTotali);
        }
        else
        {
            lblNumRec.Text = "";
        }
    }

    protected void grView_PageIndexChanged(object sender, EventArgs e)
    {
        grView.SelectedIndex = -1;
    }

    protected void txtCerca_TextChanged(object sender, EventArgs e)
    {
        grView.SelectedIndex = -1;

        // chiudo event.
        memLayer.ML.setSessionVal(searchSessionName, txtCerca.Text);
        // Rewires the filter to the value just saved so this postback already filters.
        impostaCampoRicerca();
        // forzo update fields...
        fixChkOds();
        fixOds();
    }

    protected void grView_SelectedIndexChanged(object sender, EventArgs e)
    {
        string valSelezione = grView.SelectedValue.ToString();
        // Only keys holding '#' fill val1 and val2; any text past a second '#' is dropped, and a
        // plain key leaves both unchanged.
        if (valSelezione.IndexOf('#') > -1)
        {
            // ho selezione multipla... smisto...
            string[] ids = valSelezione.Split(new char[] { '#' });
            val1 = ids[0];
            val2 = ids[1];
        }
        // mando evento segnalazione al padre
        if (eh_selDone != null) eh_selDone(this, new EventArgs());
    }

    protected void btnReset_Click(object sender, EventArgs e)
    {
        // reset!
        grView.SelectedIndex = -1;
        testoRicerca = "";
        memLayer.ML.emptySessionVal(searchSessionName);
    }
    #endregion

    #region "proprietà +..."

    /// <summary>
    /// tipo di selettore attivo...
    /// </summary>
    public tipoSelettore tipo
    {
        get
        {
            return _tipoSelettore;
        }

        set
        {
            _tipoSelettore = value;
            // Setting the type also resets whether the option checkbox applies.
            setCheck();
        }
    }

    public void doUpdate()
    {
        // resetto ricerca x visualizzere ALL...
        memLayer.ML.emptySessionVal(searchSessionName);
        testoRicerca = "";
        // update filtro...
        setSearchValue();
        impostaCampoRicerca();

        // aggiorno chkBox? x utenGer..
        updateChkOpzione();
        // update ods x ricerca...
        fixOds();

        // aggiorno val da multipli... se ho già un val... e ky ur!!
        aggiornaDaValMulti();

        // riaggiorno...
        grView.PageIndex = 0;
        grView.DataBind();
    }

    /// <summary>
    /// per x intera val (concat)
    /// </summary>
    public string valore
    {
        get
        {
            // Reads the grid's selection; with no row selected, the value set through the setter.
            return grView.SelectedValue?.ToString() ?? _valoreFull;
        }
        set
        {
            _valoreFull = value;
        }
    }

    /// <summary>
    /// x ins alcune pross
    /// </summary>
    public string val1
    {
        get
        {
            return _val1;
        }

        set
        {
            _val1 = value;
            // aggiorno da val multi...
            aggiornaDaValMulti();
        }
    }

    /// <summary>
    /// x ins alcune pross
    /// </summary>
    public string val2
    {
        get
        {
            return _val2;
        }

        set
        {
            _val2 = value;
            // aggiorno da val multi...
            aggiornaDaValMulti();
        }
    }

    /// <summary>
    /// condizione secondaria di selezione
    /// </summary>
    public string conditio
    {
        get
        {
            return _conditio;
        }

        set
        {
            _conditio = value;

            if (_conditio != "")
            {
                // se c'è ap il filtro
                ods.SelectParameters.Clear();
                // Single quotes are doubled before the value goes inside the quoted where text.
                ods.SelectParameters.Add("where", string.Format(" conditio = '{0}' ", (_conditio ?? "").Replace("'", "''")));
            }
            else
            {
                // altrimenti... lo resetto!
                ods.SelectParameters.Clear();
                // An empty condition becomes the "*" value, sent as a where parameter in place of
                // a real filter.
                ods.SelectParameters.Add("where", " conditio = '*' ");
            }
        }
    }

    public bool isValueVisible
    {
        get
        {
            return _isValueVisible;
        }

        set
        {
            _isValueVisible = value;
        }
    }
    #endregion
}
