/*
 * Moves machines between two plants chosen in two drop-downs, each paired with a mod_macchine list
 * showing that plant's machines. A button moves the machine selected on one side to the plant
 * chosen on the other side, then both lists are refreshed. On the first load, each list is filled
 * when its drop-down finishes binding. After that, changing a drop-down refreshes its own list.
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

public partial class mod_assegnazioniMacchineImpianti : ApplicationUserControl
{
    protected override void Page_Load(object sender, EventArgs e) {
        base.Page_Load(sender, e);

        // Moving is only possible for users with write rights.
        this.btnA2B.Enabled = this.isWritable();
        this.btnB2A.Enabled = this.isWritable();
        // Handlers are attached again on every load, because event subscriptions are not kept
        // across postbacks.
        mod_macchine1.eh_nuovoValore += new EventHandler(mod_macchine1_eh_nuovoValore);
        mod_macchine2.eh_nuovoValore += new EventHandler(mod_macchine2_eh_nuovoValore);
    }
    private void mod_macchine2_eh_nuovoValore(object sender, EventArgs e) {
        mod_macchine2.doUpdate();
    }

    private void mod_macchine1_eh_nuovoValore(object sender, EventArgs e) {
        mod_macchine1.doUpdate();
    }

    protected void btnA2B_Click(object sender, EventArgs e) {
        // An index of 0 means no machine is selected on side A, so a translated warning is shown
        // and nothing is moved.
        if (mod_macchine1.idxMacchinaSel != 0) {
            // The stored procedure receives the selected machine and side B's plant. Both lists
            // are then rebound, so the machine leaves A and appears in B.
            TA_app.obj.taMacchine.sp_spostaMacchina(mod_macchine1.idxMacchinaSel, Convert.ToInt32(ddlImpianto_B.SelectedValue));
            updateAll();
            lblWarning.Visible = false;
        } else {
            lblWarning.Text = UtSn.Traduci("ErroreNoMaccSel");
            lblWarning.Visible = true;
        }
    }

    protected void btnB2A_Click(object sender, EventArgs e) {
        // This mirrors btnA2B_Click and moves the machine from side B into side A's plant.
        if (mod_macchine2.idxMacchinaSel != 0) {
            TA_app.obj.taMacchine.sp_spostaMacchina(mod_macchine2.idxMacchinaSel, Convert.ToInt32(ddlImpianto_A.SelectedValue));
            updateAll();
            lblWarning.Visible = false;
        } else {
            lblWarning.Text = UtSn.Traduci("ErroreNoMaccSel");
            lblWarning.Visible = true;
        }
    }

    private void updateAll() {
        update_A();
        update_B();
    }
    //SEZIONE A################################################
    protected void ddlImpianto_A_SelectedIndexChanged(object sender, EventArgs e) {
        update_A();
    }

    private void update_A() {
        // The plant has to be set on the list before doUpdate so the list reloads for that plant.
        mod_macchine1.idxImpiantoSel = Convert.ToInt32(ddlImpianto_A.SelectedValue);
        mod_macchine1.doUpdate();
    }

    //SEZIONE B################################################
    protected void ddlImpianto_B_SelectedIndexChanged(object sender, EventArgs e) {
        update_B();
    }

    private void update_B() {
        mod_macchine2.idxImpiantoSel = Convert.ToInt32(ddlImpianto_B.SelectedValue);
        mod_macchine2.doUpdate();
    }

    protected void ddlImpianto_A_DataBound(object sender, EventArgs e) {
        // On the first request there is no SelectedIndexChanged, so the list is filled from the
        // drop-down's initial value once the drop-down has bound.
        if (!this.Page.IsPostBack) {
            update_A();
        }
    }
    protected void ddlImpianto_B_DataBound(object sender, EventArgs e) {
        if (!this.Page.IsPostBack) {
            update_B();
        }
    }
}
