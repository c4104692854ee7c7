/*
 * A reusable filter made of a checkbox chkFilt and a dropdown dlFilt. When the box is checked, the
 * dropdown's selected value is the filter value; when it is unchecked, valore returns "*" and
 * valoreInt returns 0. The saved value and both checkbox captions are kept in session under keys
 * suffixed with the control ID, so several instances on one page keep separate state across
 * requests. Setting ods binds the dropdown, restores a saved value and sets the caption. Checkbox
 * or dropdown changes store the value and raise eh_selValore, and reset clears the check, hides
 * the list and empties the saved value.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SteamWare.memLayer;
using static SteamWare.user_std;
using SteamWare;

public partial class mod_filtro : SteamWare.ApplicationUserControl
{
    // flag di blocco diroot
    protected Boolean _changeCheckEnabled = true;
    /// <summary>
    /// When false, chkFilt is hidden via updateChkLbl and traduciObj leaves its caption untouched.
    /// </summary>
    protected Boolean _changeCheckVisible = true;
    /// <summary>
    /// Copied to dlFilt.Enabled by updateSel each time the changeSelEnabled property is set.
    /// </summary>
    protected Boolean _changeSelEnabled = true;
    protected String _where = "";
    // modo di visualizzazione
    protected tipoVistaMod _modo = tipoVistaMod.StdGIM;
    // variabile privata per memorizzazione valore condizione filtro
    protected String _valore
    {
        get
        {
            // Example: for ID mod_filtroTipo the key is valFiltro_mod_filtroTipo; raiseSelEvent
            // and reset write and empty the same key directly.
            return ML.StringSessionObj(String.Format("valFiltro_{0}",this.ID));
        }
        set
        {
            ML.setSessionVal(String.Format("valFiltro_{0}", this.ID), value, false);
        }
    }
    // variabile privata per memorizzazione valori di controllo stato CB
    public String txtMostraTutti {
        get
        {
            return ML.StringSessionObj(String.Format("txtMostraTutti_{0}", this.ID));
        }
        set
        {
            ML.setSessionVal(String.Format("txtMostraTutti_{0}", this.ID), value, false);
        }
    }
    // variabile privata per memorizzazione valori di controllo stato CB
    public String txtMostraSoloSelez
    {
        get
        {
            return ML.StringSessionObj(String.Format("txtMostraSoloSelez_{0}", this.ID));
        }
        set
        {
            ML.setSessionVal(String.Format("txtMostraSoloSelez_{0}", this.ID), value, false);
        }
    }

    // traduce visual
    protected override void traduciObj()
    {
        // traduce filtro
        if (_changeCheckVisible)
        {
            // An unchecked box is captioned with txtMostraSoloSelez and a checked one with
            // txtMostraTutti; both come from session, so they must have been set earlier for this
            // ID.
            if (!chkFilt.Checked)
            {
                chkFilt.Text = txtMostraSoloSelez;
            }
            else
            {
                chkFilt.Text = txtMostraTutti;
            }
        }
    }
    // evento changed checkfilt
    protected void chkFilt_CheckedChanged(object sender, EventArgs e)
    {
        // aggiorna control subordinato
        dlFilt.Visible = !dlFilt.Visible;
        // The dropdown visibility is toggled rather than copied from chkFilt.Checked, so it stays
        // correct only while both start in matching states; raiseSelEvent then decides from that
        // visibility.
        raiseSelEvent();
    }

    // lancia segnalazione di nuovo valore selezionato
    protected void raiseSelEvent() {
        // A hidden dropdown saves an empty value, so later fixValore calls restore nothing; a
        // visible one saves its current SelectedValue.
        if (!dlFilt.Visible)
        {
            ML.setSessionVal(String.Format("valFiltro_{0}", this.ID), "", false);
        }
        else
        {
            _valore = dlFilt.SelectedValue;
        }
        // lancia event
        if (eh_selValore != null)
        {
            // Subscribers are notified only after the session value is updated, so they can read
            // the new value at once.
            eh_selValore(this, new EventArgs());
        }
    }

    // aggiorna checkbox in stato richiesto
    protected void updateChk()
    {
        // A filter whose checkbox cannot be changed is forced on with its list shown, so it always
        // filters.
        chkFilt.Enabled = _changeCheckEnabled;
        if (!_changeCheckEnabled)
        {
            chkFilt.Checked = true;
            dlFilt.Visible = true;
        }
    }
    // aggiorna dropdown in stato richiesto
    protected void updateSel() {
        dlFilt.Enabled = _changeSelEnabled;
    }

    // aggiorna stato check
    protected void updateChkLbl() {
        chkFilt.Visible = _changeCheckVisible;
    }

    protected override void bindControlli()
    {
        // updateChk runs before fixValore, which binds and may check the box, and traduciObj runs
        // last so the caption matches the final checked state.
        updateChk();
        fixValore();
        where.Text = _where;
        traduciObj();
    }

// definizioni public
    // condizione di filtro
    public String condizione
    {
        get
        {
            return _where;
        }
        set
        {
            _where = value;
        }
    }
    // ritorna valore selezionato
    public String valore
    {
        get
        {
            String result = "*";
            // "*" stands for "no restriction" whenever the checkbox is off, whatever the dropdown
            // holds.
            if (chkFilt.Checked)
            {
                result = dlFilt.SelectedValue;
            }
            return result;
        }
        set
        {
            _valore = value;
            fixValore();
        }
    }
    // ritorna valore1 selezionato (separato da #)
    public String val_1
    {
        get
        {
            String result = "";
            if (chkFilt.Checked)
            {
                try
                {
                    // Example: "12#A" gives "12"; a value without "#" is returned whole, since
                    // Split yields one part.
                    result = dlFilt.SelectedValue.Split('#')[0];
                }
                catch
                { }
            }
            else
            {
                result = "*";
            }
            return result;
        }
    }
    // ritorna valore2 selezionato (separato da #)
    public String val_2
    {
        get
        {
            String result = "";
            if (chkFilt.Checked)
            {
                try
                {
                    // Example: "12#A" gives "A"; a value without "#" has only one part, so the
                    // index throws, the exception is caught and the result stays empty.
                    result = dlFilt.SelectedValue.Split('#')[1];
                }
                catch
                { }
            }
            else
            {
                result = "*";
            }
            return result;
        }
    }
    // ritorna valore selezionato
    public Int32 valoreInt
    {
        get
        {
            Int32 result = 0;
            try
            {
                if (chkFilt.Checked)
                {
                    // A non-numeric value makes ToInt32 throw; the exception is caught and the
                    // result stays 0, the same as when unchecked.
                    result = Convert.ToInt32(dlFilt.SelectedValue);
                }
            }
            catch
            { }
            return result;
        }
    }

    // imposta visualizzazione da valore salvato
    protected void fixValore() {
        // Does nothing until ods is set. DataBind must come before SelectedValue so the saved
        // value can match one of the freshly bound items.
        if (_ods != null)
        {
            dlFilt.DataSource = _ods;
            dlFilt.DataBind();
            if (_valore != "")
            {
                dlFilt.SelectedValue = _valore;
                dlFilt.Visible = true;
                chkFilt.Checked = true;
            }
        }
    }

#region gestione del EVENTO di SELEZIONE
    public event EventHandler eh_selValore;

#endregion
    #region properties
    // modo di gestione, ridefinisce il modo di gestione della valenza dei check
    public Boolean changeCheckEnabled
    {
        get
        {
            return _changeCheckEnabled;
        }
        set
        {
            // Applied immediately through updateChk, so a false value checks the box and shows the
            // list right away.
            _changeCheckEnabled = value;
            // aggiorna
            updateChk();
        }
    }

    // ridefinisce modifica combo
    public Boolean changeSelEnabled
    {
        get
        {
            return _changeSelEnabled;
        }
        set
        {
            _changeSelEnabled = value;
            // aggiorna
            updateSel();
        }
    }

    // ridefinisce visibilità check
    public Boolean changeCheckVisible
    {
        get
        {
            return _changeCheckVisible;
        }
        set
        {
            _changeCheckVisible = value;
            // aggiorna
            updateChkLbl();
        }
    }
    #endregion

    protected void dlFilt_SelectedIndexChanged(object sender, EventArgs e)
    {
        // A new dropdown choice is saved and announced the same way as a checkbox change.
        raiseSelEvent();
    }
    #region proprietà public
    protected ObjectDataSource _ods;
    public ObjectDataSource ods
    {
        get
        {
            return _ods;
        }
        set
        {
            // Assigning the data source triggers the full bindControlli sequence, so hosts set ods
            // to bind and restore the filter.
            _ods = value;
            bindControlli();
        }
    }
    //variabile privata per le proprietà di stile
    protected String _css;
    // proprietà
    public String css
    {
        get
        {
            return _css;
        }
        set
        {
            _css = value;
        }
    }

    #endregion

    public void reset() {
        // Unchecking and hiding together keeps the invariant that chkFilt_CheckedChanged's toggle
        // depends on.
        chkFilt.Checked = false;
        dlFilt.Visible = false;
        ML.emptySessionVal(String.Format("valFiltro_{0}", this.ID));
    }
}
