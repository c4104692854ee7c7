/*
 * A user control that collects a new maintenance request and writes it with a single Insert
 * through the shared table adapter. traduciObj sets the translated captions and, each time it
 * runs, sets the stop-time picker to the current time. On save, a valid page produces one row
 * built from the dropdowns' selected values as integers, the trimmed description and the signed-in
 * user. The number returned by Insert is then shown to the user.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SteamWare;
using static SteamWare.user_std;

/// <summary>
/// Inserimento di una nuova richiesta di manutenzione: impianto e macchina, tipo guasto, priorità,
/// ambito, descrizione, macchina ferma e da quando. La richiesta nasce aperta (stato 1).
/// </summary>
public class mod_insertRichiesta : ApplicationUserControl
{
    protected Label lblImpianto;
    protected DropDownList ddlImpianto;
    protected Label lblMacchina;
    protected DropDownList ddlMacchina;
    protected Label lblTipo;
    protected DropDownList ddlTipo;
    protected Label lblPriorita;
    protected DropDownList ddlPriorita;
    protected Label lblAmbito;
    protected DropDownList ddlAmbito;
    protected Label lblDescrizione;
    protected TextBox txtDescrizione;
    protected RequiredFieldValidator rfvDescrizione;
    protected CheckBox chkFermo;
    protected mod_dataOra mod_dataOra1;
    protected Button btnSave;
    protected Label lblEsito;

    protected override void traduciObj()
    {
        base.traduciObj();
        lblImpianto.Text = traduci("lblImpianto");
        lblMacchina.Text = traduci("lblMacchina");
        lblTipo.Text = traduci("lblTipoGuasto");
        lblPriorita.Text = traduci("lblPriorita");
        lblAmbito.Text = traduci("lblAmbitoGuasto");
        lblDescrizione.Text = traduci("lblDescrizione");
        chkFermo.Text = traduci("lblMacchinaFerma");
        rfvDescrizione.ErrorMessage = traduci("campoObbligatorio");
        btnSave.Text = traduci("btnSave");
        mod_dataOra1.valore = DateTime.Now;
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Returns when any validator on the page fails, rfvDescrizione among them, so no row is
        // written.
        if (!Page.IsValid) return;
        DateTime? fermaDalle = null;
        // A stop time goes to the insert only when the machine is marked as stopped; otherwise
        // null is passed.
        if (chkFermo.Checked) fermaDalle = mod_dataOra1.valore;
        // The second argument, 1, opens the request in state 1. Convert.ToInt32 throws if a
        // dropdown has no numeric selected value.
        int numIntMtz = TA_app.obj.taInterventiMtz.Insert(Convert.ToInt32(ddlMacchina.SelectedValue), 1, Convert.ToInt32(ddlPriorita.SelectedValue),
            Convert.ToInt32(ddlTipo.SelectedValue), Convert.ToInt32(ddlAmbito.SelectedValue), null, txtDescrizione.Text.Trim(), UtSn.userNameAD,
            DateTime.Now, chkFermo.Checked, fermaDalle, null, null, null, "");
        lblEsito.Text = string.Format("{0} {1}", traduci("richiestaInserita"), numIntMtz);
        // Only the description and the stop flag are cleared for the next entry; the dropdowns and
        // the date keep their values.
        txtDescrizione.Text = "";
        chkFermo.Checked = false;
    }
}
