/*
 * Hosts the detail of a maintenance request in two views: a default form and a full form, with one
 * visible at a time. Buttons switch either one into edit mode. Edit rights come from the session
 * user's rights table and are passed to both forms on every request. After the full form is
 * updated, the control returns to read-only. After the default form is updated, or on cancel, the
 * current page is reloaded.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using SteamWare;

using static SteamWare.user_std;
using GIM_site.WebUserControls;

public partial class mod_dettaglioIntervento : System.Web.UI.UserControl
{
    public event EventHandler eh_chiudi;

    /// <summary>
    /// 2019-09-23
    /// <remark>feature credo congelata</remark>
    /// </summary>
    public bool showMR {
        // Always returns true, so both forms are always told to show it.
        get { return true; }
    }

    public bool userCanEditData {
        get {
            // Edit rights exist only when the user's rights table has a row whose COD_FUNZIONE is
            // GIM_SU.
            DataRow[] diritti = SteamWare.user_std.UtSn.diritti.Select("COD_FUNZIONE = 'GIM_SU'");
            return diritti.Length != 0;
        }
    }

    protected void Page_Load(object sender, EventArgs e) {
        if (!this.Page.IsPostBack) {
            setupInizialeControlli();
        }
        // In edit mode the cancel button is hidden again on each request, after any earlier step
        // made it visible.
        if (mod_dettInt_default.currMode == FormViewMode.Edit) {
            this.btnCancel.Visible = false;
        }
        setVisibility();
        // Update handlers are attached again on each request, because subscriptions are not kept
        // across postbacks.
        mod_dettInt_default.eh_updated += new EventHandler(Mod_dettInt_default_eh_updated);
        mod_dettInt_full.eh_updated += new EventHandler(Mod_dettInt_full_eh_updated);
    }

    private void Mod_dettInt_full_eh_updated(object sender, EventArgs e) {
        refreshPostUpdate();
    }

    /// <summary>
    /// riporta la visualizzazione in sola lettura dopo un aggiornamento
    /// </summary>
    private void refreshPostUpdate() {
        // The default form is put back into read-only mode and reloaded, and the full form is
        // hidden.
        mod_dettInt_default.currMode = FormViewMode.ReadOnly;
        mod_dettInt_default.Visible = true;
        this.mod_dettInt_full.Visible = false;
        mod_dettInt_default.doUpdate();
        this.btnCancel.Visible = false;
    }

    private void Mod_dettInt_default_eh_updated(object sender, EventArgs e) {
        // Reloads the whole page after the default form is saved, rather than switching views in
        // place.
        Response.Redirect(user_std.pagCorrente);
    }

    /// <summary>
    /// setup inziale dei controlli
    /// </summary>
    private void setupInizialeControlli() {
        this.traduciObj();
        mod_dettInt_default.currMode = FormViewMode.ReadOnly;
        mod_dettInt_default.Visible = true;
        this.mod_dettInt_full.Visible = false;
        // The three action buttons are enabled only for users with edit rights.
        this.btnCancel.Enabled = userCanEditData;
        this.btnCompilaMtz.Enabled = userCanEditData;
        this.btnEditFull.Enabled = userCanEditData;
    }
    private void setVisibility() {
        mod_dettInt_default.userCanEditData = userCanEditData;
        this.mod_dettInt_full.userCanEditData = userCanEditData;
        mod_dettInt_default.showMR = showMR;
        this.mod_dettInt_full.showMR = showMR;
    }
    private void traduciObj() {
        btnElenco.Text = traduci("btnElencoRichiesteMtz");
        btnCancel.Text = traduci("btnCancel");
        btnCompilaMtz.Text = traduci("btnCompilaMtz");
        btnEditFull.Text = traduci("btnEditFull");
        cbeCancel.ConfirmText = traduci("confermaAnnullaEdit");
    }
    /// <summary>
    /// converte datatore in stringa
    /// </summary>
    public string traduci(object lemma) {
        return SteamWare.user_std.UtSn.Traduci(lemma.ToString());
    }
    /// <summary>
    /// Resets to the initial read-only state and translates the texts again. It does not reload
    /// either form.
    /// </summary>
    public void doUpdate() {
        setupInizialeControlli();
    }


    protected void btnCompilaMtz_Click(object sender, EventArgs e) {
        mod_dettInt_default.currMode = FormViewMode.Edit;
        mod_dettInt_default.Visible = true;
        this.mod_dettInt_full.Visible = false;
        this.btnCancel.Visible = true;
        // Rebinding after the mode switch makes the form render its edit template.
        mod_dettInt_default.DataBind();
    }
    protected void btnEditFull_Click(object sender, EventArgs e) {
        mod_dettInt_full.currMode = FormViewMode.Edit;
        mod_dettInt_full.Visible = true;
        mod_dettInt_default.Visible = false;
        this.btnCancel.Visible = true;
        mod_dettInt_full.DataBind();
    }
    protected void btnCancel_Click(object sender, EventArgs e) {
        // Cancelling reloads the page, so unsaved edits are dropped. The confirm extender asks the
        // user first.
        Response.Redirect(user_std.pagCorrente);
    }
    protected void btnElenco_Click(object sender, EventArgs e) {
        // The event is raised only when a handler is attached, so the host can switch back to the
        // list.
        if (this.eh_chiudi != null) {
            this.eh_chiudi(this, new EventArgs());
        }
    }
}
