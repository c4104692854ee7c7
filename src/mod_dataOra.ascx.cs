/*
 * Edits a date plus hour and minute, with the time picked from two drop-downs or typed as text,
 * depending on tipoOrario. valore is read from the controls, not from the stored field: the date
 * text is parsed with the configured format and culture, then hours and minutes are added. The
 * field only seeds the controls. Panel visibility and CSS are applied when their properties are
 * set and again on the first load. ValidationProperty exposes valore to validators.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using SteamWare;

using static SteamWare.user_std;
using SteamWare.memLayer;

/// <summary>
/// similato a data, aggiunge il time,
/// si potrebbe far un usercontrol dateTime con tutte le features di personalizzazione necessarie
/// </summary>
[ValidationProperty("valore")]
public partial class mod_dataOra : System.Web.UI.UserControl
{
    protected bool _showSeconds;
    /// <summary>
    /// Selects which time panel is shown and where the time is read from.
    /// </summary>
    protected tipoSelOrario _tipoOrario;
    protected string _css;
    /// <summary>
    /// Holds the last value assigned, used only to fill the controls in setupControlli.
    /// </summary>
    protected DateTime _valore;

    protected void Page_Load(object sender, EventArgs e) {
        if (!this.Page.IsPostBack) {
            this.traduciObj();
            fixPnlVisibility();
            fixCss();
        }
        // Set on every request, so the picker format always matches the one valore parses with.
        CalendarExtender1.Format = ML.CRS("ddMMyyyy");
    }
    private void traduciObj() {
        lblData.Text = traduci("lblData");
        lblOra.Text = traduci("lblOra");
        lblMin.Text = traduci("lblMin");
        lblTime.Text = traduci("lblTime");
    }
    /// <summary>
    /// Drop-down items get zero-padded texts but unpadded values. For hour 7 the text is "07" and
    /// the value is "7", which is what the SelectedValue assignments below match.
    /// </summary>
    private void setupControlli() {
        txtData.Text = _valore.Date.ToString(ML.CRS("ddMMyyyy"));
        switch (_tipoOrario) {
            case tipoSelOrario.tendina:
                ddlOra.Items.Clear();
                ddlMin.Items.Clear();
                for (int i = 0; i < 24; i++) {
                    ddlOra.Items.Add(new ListItem(String.Format("{0:00}", i), i.ToString()));
                }
                for (int i = 0; i < 60; i++) {
                    ddlMin.Items.Add(new ListItem(String.Format("{0:00}", i), i.ToString()));
                }
                ddlOra.SelectedValue = _valore.Hour.ToString();
                ddlMin.SelectedValue = _valore.Minute.ToString();
                break;
            case tipoSelOrario.testuale:
                // The text mode shows 24-hour time, for example "14:05".
                txtTime.Text = string.Format("{0:HH:mm}", _valore);
                break;
        }
    }
    /// <summary>
    /// compensa la mancata proprietà in sede di designer che non supporta visible output specifici
    /// </summary>
    private void fixPnlVisibility() {
        switch (_tipoOrario) {
            case tipoSelOrario.tendina:
                this.pnlDropDown.Visible = true;
                this.pnlText.Visible = false;
                break;
            case tipoSelOrario.testuale:
                this.pnlDropDown.Visible = false;
                this.pnlText.Visible = true;
                break;
        }
    }
    private void fixCss() {
        txtData.CssClass = _css;
        switch (_tipoOrario) {
            case tipoSelOrario.tendina:
                ddlOra.CssClass = _css;
                ddlMin.CssClass = _css;
                break;
            case tipoSelOrario.testuale:
                txtTime.CssClass = _css;
                break;
        }
    }




    /// <summary>
    /// converte datatore in stringa
    /// </summary>
    public string traduci(object lemma) {

        return SteamWare.user_std.UtSn.Traduci(lemma.ToString());
    }
    /// <summary>
    /// tipo di selezione dell'orario (testo o tendina)
    /// </summary>
    public tipoSelOrario tipoOrario {
        // Changing the mode updates panel visibility at once.
        set {
            _tipoOrario = value;
            fixPnlVisibility();
        }
        get { return _tipoOrario; }
    }

    public DateTime valore {
        // The result comes from the current control contents. In drop-down mode, the date text
        // with 14 and 5 selected gives that date at 14:05. In text mode, txtTime must be parseable
        // by Convert.ToDateTime, or a FormatException is thrown.
        get {
            int h = 0;
            int m = 0;
            switch (_tipoOrario) {
                case tipoSelOrario.tendina:
                    h = Convert.ToInt32(ddlOra.SelectedValue);
                    m = Convert.ToInt32(ddlMin.SelectedValue);
                    break;
                case tipoSelOrario.testuale:
                    h = Convert.ToDateTime(txtTime.Text).Hour;
                    m = Convert.ToDateTime(txtTime.Text).Minute;
                    break;
            }

            DateTime dataOra = WebGimUtils.convDate(txtData.Text, ML.CRS("ddMMyyyy"), ML.CRS("culture"));
            dataOra = dataOra.AddHours(h);
            dataOra = dataOra.AddMinutes(m);
            return dataOra;
        }
        set {
            _valore = value;
            // The controls are filled only while the hour drop-down is empty, so later assignments
            // in drop-down mode store _valore without changing what is shown. In text mode that
            // list stays empty, so every assignment refreshes the controls.
            if (ddlOra.SelectedValue == "") {
                this.setupControlli();
            }
        }
    }

    public string css {
        get {
            return _css;
        }
        set {
            // The class is applied to the controls at once.
            _css = value;
            fixCss();
        }
    }

    /// <summary>
    /// This setter has no getter. It hides or shows all four labels together.
    /// </summary>
    public bool mostraLabel { 
        set{
            lblData.Visible = value;
            lblMin.Visible = value;
            lblOra.Visible = value;
            lblTime.Visible = value;
        }
    }
}
