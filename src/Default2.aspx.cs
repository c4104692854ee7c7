/*
 * Database administration page. On every request it copies the installed and required schema
 * versions of three databases from TA_app.obj into fields, shows them in labels, and enables the
 * create or update buttons from those numbers. The update handlers build a dbUpdateManager on the
 * production or test connection string and ask it to run revision steps under the "GIM" prefix.
 * Page_Load runs before postback click handlers, so each handler sees the versions read earlier in
 * that same request.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using SteamWare;
using SteamWare.DataWrap;
using SteamWare.memLayer;

public class adminDB : System.Web.UI.Page
{

    /// <summary>
    /// Installed (_act) and required (_req) versions, refreshed by calcolaVersioniDb on each load.
    /// The click handlers rely on these being set before they run.
    /// </summary>
    protected int appDB_act;
    protected int appDB_req;
    protected int vocDB_act;
    protected int vocDB_req;
    protected int anaDB_act;
    protected int anaDB_req;
    protected System.Web.UI.WebControls.Label lblDbAppVers;
    protected System.Web.UI.WebControls.Button btnCreaDbProd;
    protected System.Web.UI.WebControls.Button btnUpdDbProd;
    protected System.Web.UI.WebControls.Button btnResetDbTest;
    protected System.Web.UI.WebControls.Button btnDoReqUpdDbTest;
    protected System.Web.UI.WebControls.TextBox txtStepFrom;
    protected System.Web.UI.WebControls.TextBox txtStepTo;
    protected System.Web.UI.WebControls.Label lblDbVocVers;
    protected System.Web.UI.WebControls.Button btnCreaVocab;
    protected System.Web.UI.WebControls.Button btnUpdVocab;
    protected System.Web.UI.WebControls.Label lblDbAnaVers;
    protected System.Web.UI.WebControls.Button btnCreaAnag;
    protected System.Web.UI.WebControls.Button btnUpdAnag;
    protected System.Web.UI.WebControls.Label lblResult;

    /// <summary>
    /// The labels show the values read here, before any click handler runs. After an update they
    /// still show the old installed version until the next request.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        calcolaVersioniDb();

        lblResult.Text = "";
        lblDbAppVers.Text = string.Format("Versione DB Installata: <b>{0}</b> / Richiesta: <b>{1}</b>", appDB_act, appDB_req);
        lblDbVocVers.Text = string.Format("Versione DB Installata: <b>{0}</b> / Richiesta: <b>{1}</b>", vocDB_act, vocDB_req);
        lblDbAnaVers.Text = string.Format("Versione DB Installata: <b>{0}</b> / Richiesta: <b>{1}</b>", anaDB_act, anaDB_req);

        setButtonState();
        
        // Step bounds are seeded only on the first GET, so values the user types survive
        // postbacks. The upper bound defaults to the required app version: a required version of
        // 12 gives 0..12.
        if (!this.Page.IsPostBack)
        {
            txtStepFrom.Text = "0";
            txtStepTo.Text = appDB_req.ToString();
        }
    }

    private void calcolaVersioniDb()
    {
        appDB_act = TA_app.obj.appDB_act;
        appDB_req = TA_app.obj.appDB_req;
        vocDB_act = TA_app.obj.vocDB_act;
        vocDB_req = TA_app.obj.vocDB_req;
        anaDB_act = TA_app.obj.anaDB_act;
        anaDB_req = TA_app.obj.anaDB_req;
    }

    /// <summary>
    /// A negative installed version enables the matching create button. A required version above
    /// the installed one enables the update button: installed 3 with required 5 enables update,
    /// while installed 5 with required 5 disables it.
    /// </summary>
    private void setButtonState()
    {

        // abilita i pulsanti di creazione DB
        if (appDB_act < 0)
            this.btnCreaDbProd.Enabled = true;
        else
            this.btnCreaDbProd.Enabled = false;
        if (vocDB_act < 0)
            this.btnCreaVocab.Enabled = true;
        else
            this.btnCreaVocab.Enabled = false;
        if (anaDB_act < 0)
            this.btnCreaAnag.Enabled = true;
        else
            this.btnCreaAnag.Enabled = false;


        // abilita i pulsanti di aggiornamento
        if (appDB_req > appDB_act)
            this.btnUpdDbProd.Enabled = true;
        else
            this.btnUpdDbProd.Enabled = false;
        if (vocDB_req > vocDB_act)
            this.btnUpdVocab.Enabled = true;
        else
            this.btnUpdVocab.Enabled = false;
        if (anaDB_req > anaDB_act)
            this.btnUpdAnag.Enabled = true;
        else
            this.btnUpdAnag.Enabled = false;
    }
    

    protected void btnCreaDbProd_Click(object sender, EventArgs e)
    {
        lblResult.Text = "Funzione disattivata";
    }

    protected void btnUpdDbProd_Click(object sender, EventArgs e)
    {
        // Runs only the missing steps: with installed 5 and required 8 it passes 6 and 8 as the
        // range. Otherwise it only reports that the DB is current.
        if (appDB_act < appDB_req)
        {
            dbUpdateManager DBU = new dbUpdateManager(ML.confReadString("AppConnectionString"), "sql", "{0}_{1:0000}.sql");
            DBU.updateDbToRev("GIM", (appDB_act + 1), appDB_req, 600);
            lblResult.Text = "Aggiornato DB di produzione!";
        }
        else
        { lblResult.Text = "DB di produzione è up-to-date!"; }
    }

    protected void btnResetDbTest_Click(object sender, EventArgs e)
    {
        // The test reset asks for every step from 0 to the required version against the test
        // connection string, whatever state the test DB is in.
        dbUpdateManager DBU = new dbUpdateManager(ML.confReadString("TestAppConnectionString"), "sql", "{0}_{1:0000}.sql");
        DBU.updateDbToRev("GIM", 0, appDB_req, 600);
        lblResult.Text = "Rigenerato il DB di test!";
    }

    protected void btnDoReqUpdDbTest_Click(object sender, EventArgs e)
    {
        // The typed range is clamped to 0..appDB_req: from 3 and to 10 with required 7 gives 3..7,
        // and a from of -2 becomes 0. Empty or non-numeric text makes Convert.ToInt32 throw
        // FormatException.
        int iMin = 0;
        int iMax = appDB_req;

        if (Convert.ToInt32(this.txtStepFrom.Text) > iMin)
            iMin = Convert.ToInt32(this.txtStepFrom.Text);
        if (Convert.ToInt32(this.txtStepTo.Text) < iMax)
            iMax = Convert.ToInt32(this.txtStepTo.Text);

        dbUpdateManager DBU = new dbUpdateManager(ML.confReadString("TestAppConnectionString"), "sql", "{0}_{1:0000}.sql");
        DBU.updateDbToRev("GIM", iMin, iMax, 600);

         lblResult.Text = "Eseguiti gli step per il DB di test!";
    }

    protected void btnCreaVocab_Click(object sender, EventArgs e)
    {
        lblResult.Text = "...non implementato...";
    }

    protected void btnUpdVocab_Click(object sender, EventArgs e)
    {
        lblResult.Text = "...non implementato...";
    }

    protected void btnCreaAnag_Click(object sender, EventArgs e)
    {
        lblResult.Text = "...non implementato...";
    }

    protected void btnUpdAnag_Click(object sender, EventArgs e)
    {
        lblResult.Text = "...non implementato...";
    }
}
