using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GIM_data;
using SteamWare;
using static SteamWare.user_std;
using SteamWare.memLayer;

public partial class mod_impianti : SteamWare.ApplicationUserControl
{
    // function for set of red error message in label Warning
    protected void setNoDeletableErrorMessage() {
        lblWarning.Text = traduci("notDeletable_hasChild");
        lblWarning.Visible = true;
        // aggiorno grview
        grView.DataBind();
    }

    protected void doDelete() {
        lblWarning.Visible = false;
        // procede
        ods.Delete();
    }

    protected virtual void validaDelete(Object sender, ObjectDataSourceMethodEventArgs e)
    {
        // The ObjectDataSource passes the original key as "Original_" plus the key name, for
        // example Original_idxImpianto.
        Int32 _idx = Convert.ToInt32(e.InputParameters[String.Format("Original_{0}", _idxGridView)]);
        // objIsNotRelated returns true only when no interventions reference the plant, so the
        // delete is cancelled exactly when it is referenced.
        if (!objIsNotRelated(_idx))
        {
            e.Cancel = true;
            // imposta idx di sessione
            ML.setSessionVal(_idxGridView, _idx);
            // imposta messaggio di errore
            setNoDeletableErrorMessage();
        }
        else
        {
            // the ObjectDataSource runs its own delete once this handler returns
            lblWarning.Visible = false;
        }
    }

    // metodo di intercetto che recupera i dati del footer in prossimità di insert
    protected void recuperaFooter(object sender, ObjectDataSourceMethodEventArgs e)
    {
        System.Data.DataColumnCollection _cols = colonneObj();
        String _colName;
        String _controlType = "";
        //ciclo su colonne del datagrid associato
        foreach (System.Data.DataColumn _col in _cols)
        {
            _colName = _col.ColumnName;
            // verifica tipo del controllo associato alla colonna
            if (grView.FooterRow.FindControl(String.Format("txt{0}", _colName)) != null)
            {
                _controlType = "textBox";
            }
            else if (grView.FooterRow.FindControl(String.Format("cal_{0}", _colName)) != null)
            {
                _controlType = "calTextBox";
            }
            else if (grView.FooterRow.FindControl(String.Format("dl{0}", _colName)) != null)
            {
                _controlType = "dropDownList";
            }
            else if (grView.FooterRow.FindControl(String.Format("chk{0}", _colName)) != null)
            {
                _controlType = "checkBox";
            }
            else if (grView.FooterRow.FindControl(String.Format("selAjax_{0}", _colName)) != null)
            {
                _controlType = "selAjax";
            }

            switch (_controlType)
            {
                case "textBox":
                    e.InputParameters[_colName] = ((TextBox)grView.FooterRow.FindControl(String.Format("txt{0}", _colName))).Text;
                    break;
                case "calTextBox":
                    // An empty or invalid date text throws here and aborts the insert.
                    e.InputParameters[_colName] = Convert.ToDateTime(((TextBox)grView.FooterRow.FindControl(String.Format("cal_{0}", _colName))).Text);
                    break;
                case "dropDownList":
                    e.InputParameters[_colName] = ((DropDownList)grView.FooterRow.FindControl(String.Format("dl{0}", _colName))).SelectedValue;
                    break;
                case "checkBox":
                    e.InputParameters[_colName] = ((CheckBox)grView.FooterRow.FindControl(String.Format("chk{0}", _colName))).Checked;
                    break;
                case "selAjax":
                    e.InputParameters[_colName] = ((mod_selettore_ajax)grView.FooterRow.FindControl(String.Format("selAjax_{0}", _colName))).valore;
                    break;
                default:
                    break;
            }
            // The type is reset so that a column with no footer control does not reuse the
            // previous column's type.
            _controlType = "";
        }
    }

    protected void lblIns_click(Object sender, EventArgs e)
    {
        ods.Insert();
    }

    protected void lblCanc_click(Object sender, EventArgs e)
    {
        grView.FooterRow.Visible = false;
    }

    // ridefinizione dei metodi di base
    protected override void aggiornaControlliDataGL()
    {
        base.aggiornaControlliDataGL();
        // aggiorno variazione
        grView.PageSize = _righeDataGridMed;
    }

    protected void btnNew_Click(Object sender, EventArgs e)
    {
        resetSelezione();
        if (grView.FooterRow != null)
        {
            grView.FooterRow.Visible = true;
        }
        if (eh_nuovoValore != null)
        {
            eh_nuovoValore(this, new EventArgs());
        }
    }

//Gestione eventi
    #region eventi
        #region gestione eventi di new
        public event EventHandler eh_nuovoValore;
        #endregion

        #region gestione eventi di reset
        public event EventHandler eh_resetSelezione;
        #endregion

        #region gestione eventi di SELEZIONE
        public event EventHandler eh_selValore;
        // gestione dell evento associato a selezione
        protected void grView_SelectedIndexChanged(Object sender, EventArgs e)
        {
            // The selection is stored in session under "idxImpianto_sel" so other controls can
            // read it.
            ML.setSessionVal(String.Format("{0}_sel", _idxGridView), grView.SelectedValue);
            // lancia evento
            if (eh_selValore != null)
            {
                eh_selValore(this, new EventArgs());
            }
        }

        #endregion
    #endregion

    protected void btnReset_Click(object sender, EventArgs e)
    {
        resetSelezione();
    }

    // evento di reset della grid
    public void resetSelezione() {
        // resetta valore in sessione
        ML.emptySessionVal(String.Format("{0}_sel", _idxGridView));
        // pulisce SelectedIndex
        grView.SelectedIndex = -1;
        // aggiorna
        grView.DataBind();
        // disattiva warning
        lblWarning.Visible = false;
        // lancia evento
        if (eh_resetSelezione != null)
        {
            eh_resetSelezione(this, new EventArgs());
        }
    }

    #region proprieta
    //variabile privata per la proprietà
    protected String _idxGridView;
    protected String _idxGridViewExt;
    protected Boolean _showNewBtn;
    
    public Boolean showNewBtn
    {
        get
        {
            return _showNewBtn;
        }
        set
        {
            _showNewBtn = value;
        }
    }
    #endregion

    // function to update all
    public void doUpdate()
    {
        resetSelezione();
    }


    // metodo che verifica il fatto che non ci sono relazioni di sorta su elemento corrente
    protected Boolean objIsNotRelated(object idxObj) {
        Boolean result = false;
        try
        {
// definisco numero di strutture come figli del record puntato
            if (TA_app.obj.taInterventiMtz.getByIdxImpianto(Convert.ToInt32(idxObj)).Rows.Count == 0)
            {
                result = true;
            }
        }
        catch
        { }
        return result;
    }

// metodo che ritorna le colonne definite per l'oggetto attuale
    protected System.Data.DataColumnCollection colonneObj()
    {
        return new DS_applicazione.AnagImpiantiDataTable().Columns;
    }

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
// specifics
        _idxGridView = "idxImpianto";
    }

    protected void grView_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            DS_applicazione.AnagImpiantiRow _row = (DS_applicazione.AnagImpiantiRow)((System.Data.DataRowView)e.Row.DataItem).Row;
            // A plant index left in session by a failed delete is reselected on the next rebind
            // and the selection event is raised again; the index is then cleared.
            if (ML.StringSessionObj(_idxGridView) == _row.idxImpianto.ToString())
            {
                grView.SelectedIndex = e.Row.RowIndex;
                // session
                ML.setSessionVal(String.Format("{0}_sel", _idxGridView), ML.StringSessionObj(_idxGridView));
                ML.emptySessionVal(_idxGridView);
                // lancia evento
                if (eh_selValore != null)
                {
                    eh_selValore(this, new EventArgs());
                }
            }
        }
    }
    protected void ods_Updated(object sender, ObjectDataSourceStatusEventArgs e)
    {
    }

    protected void btnNewFromEmpty_Click(object sender, EventArgs e)
    {
        resetSelezione();
        //definisce valori
        string codImp = ML.confReadString("defaultCodImp");
        String descr = ML.confReadString("newImpianto");
        //inserisce valori
        TA_app.obj.taImpianti.Insert(codImp,descr, "tipo n.d.",DateTime.Today, DateTime.Today.AddYears(10));
        grView.DataBind();
        
    }

    protected void imgClona_Click(object sender, ImageClickEventArgs e)
    {
// determina oggetto da creare
        ML.setSessionVal("nextObjCommand", "clonaObj");
    }

    protected void grView_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        // A clone command set by the clone image click is used once and removed, so a later
        // ordinary update is not treated as a clone.
        Int32 _idxObj = Convert.ToInt32(e.Keys["idxImpianto"]);
// verifica se è una clonazione
        string _cmd = "";
        if (ML.isInSessionObject("nextObjCommand"))
        {
            _cmd = ML.StringSessionObj("nextObjCommand");
            ML.emptySessionVal("nextObjCommand");
        }
        if (_cmd == "clonaObj")
        {
            TA_app.obj.taImpianti.sp_clonaImpianto(_idxObj);
            grView.EditIndex = -1;
            grView.DataBind();
            // Cancelling stops the normal update after the clone, so the edited values are not
            // saved.
            e.Cancel = true;
        }
    }
    // metodo che verifica cancellabilità dell'elemento
    public Boolean isDeletable(Object _idx)
    {
        Boolean result = isWritable();
        if (result)
        {
            result = false;
            int _id = -1;
            try
            {
                _id = Convert.ToInt32(_idx);
            }
            catch
            { }
// definisco numero di figli come figli del record puntato
            int _childCount = TA_app.obj.taMacchine.getByIdxImpianto(_id).Rows.Count;
            // Plant ids 0 and 1 are never deletable, and a plant that still has machines cannot be
            // deleted; an unparsable id becomes -1 and is blocked.
            if (_id > 1 && _childCount < 1)
            {
                result = true;
            }
        }
        return result;
    }
    // metodo che blocca editing -> è quello che comunica allo spazio main che non altera informazioni
    public Boolean isEditable(object _idx)
    {
        Boolean result = isWritable();
        if (result)
        {
            int _id = -1;
            try
            {
                _id = Convert.ToInt32(_idx);
            }
            catch
            { }
            // Plant ids up to 1, and unparsable ids, are never editable.
            result = _id > 1;
        }
        return result;
    }


// GESTIONE DATAVIEW
    // intercetta evento di bound gridview per tradurre testate
    protected void grView_DataBound(Object sender, EventArgs e)
    {
// traduce titoli se righe presenti nel grid
        if (grView.Rows.Count > 0)
        {
            // traduce titoli
            foreach (TableCell tab in grView.HeaderRow.Cells)
            {
                try
                {
                    LinkButton _link = (LinkButton)tab.Controls[0];
                    _link.Text = traduci(_link.Text);
                }
                catch
                {
                }
            }
            // tiene memoria di numero records in datagrid
            Int32 numRec = grView.Rows.Count + grView.PageSize* (grView.PageCount-1);
            lblNumRec.Text = String.Format("{0} records of ~ {1}", grView.Rows.Count, numRec);
        }
        else
        {
            lblNumRec.Text = "";
            // nessuna riga, deseleziono in grid
            // lancia evento
            if (eh_resetSelezione != null)
            {
                // An empty grid also raises reset so that dependent controls clear their
                // selection.
                eh_resetSelezione(this, new EventArgs());
            }
        }
    }
}
