/*
 * Creates scheduled maintenance entries: one insert per machine selected in a list box, all
 * sharing the description, start date, frequency, cadence, priority, fault type and plant-stopped
 * flag entered. The machine list is narrowed by a plant filter control and by a search text. After
 * creating the entries, the form is partly cleared and eh_newInserted is raised.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using SteamWare;
using System.Data.SqlTypes;
using GIM_data;
using System.Data.SqlClient;

using static SteamWare.user_std;
using SteamWare.memLayer;

public partial class mod_dettMtzProg : System.Web.UI.UserControl
{

    /// <summary>
    /// Raised once per click, after all selected machines have been inserted.
    /// </summary>
    public event EventHandler eh_newInserted;

    protected void Page_Load(object sender, EventArgs e) {
        if (!this.Page.IsPostBack) {
            traduciObj();
            setupValori();
        }
    }
    private void setupValori() {
        // Defaults are set on the first request only: today as dd/MM/yy and a cadence of 1.
        txtDataInizio.Text = System.DateTime.Now.ToString("dd/MM/yy");
        txtCadenza.Text = "1";
    }
    private void traduciObj() {
        lblTxtCerca.Text = traduci("lblTxtCerca");
        lblInsNewIntPro.Text = traduci("lblInsNewIntPro");
        lblDescrMtzPro.Text = traduci("lblDescrMtzPro");
        lblInizioMtzPro.Text = traduci("lblInizioMtzPro");
        lblPrior.Text = traduci("lblPrior");
        chkImpFermo.Text = traduci("chkImpFermo");
        lblTipoGuasto.Text = traduci("lblTipoGuasto");
        lblFreq.Text = traduci("lblFreq");
        lblCadenza.Text = traduci("lblCadenza");
        btnCreaMtzPro.Text = traduci("btnCreaMtzPro");
        lblMacchineInteressate.Text = traduci("lblMacchineInteressate");

        rfvCad.Text = this.traduci("cadIntReq");
        rfvDescrizione.Text = this.traduci("descrIntReq");
        rfvData.Text = this.traduci("dataReq");
    }
    /// <summary>
    /// converte datatore in stringa
    /// </summary>
    public string traduci(object lemma) {
        return SteamWare.user_std.UtSn.Traduci(lemma.ToString());
    }
    protected void btnCreaMtzPro_Click(object sender, EventArgs e) {
        // Each selected machine gets its own entry. With no selection, nothing is inserted, but
        // the form is still cleared and the event still raised.
        foreach (ListItem li in listMacchine.Items) {
            if (li.Selected) {
                creaInterventoMtzPro(Convert.ToInt32(li.Value));
            }
        }
        txtDescrizione.Text = "";
        // The search text is reset to "*". Start date, cadence and drop-downs keep their values.
        txtCercaMacchine.Text = "*";
        listMacchine.SelectedIndex = -1;

        if (this.eh_newInserted != null) {
            this.eh_newInserted(this, new EventArgs());
        }
    }
    private void creaInterventoMtzPro(int idx) {
        // Date and number texts are converted with the current culture, and a value that doesn't
        // parse throws before the insert.
        TA_app.obj.taMtzPro.insertQuery(idx, Convert.ToDateTime(txtDataInizio.Text), ddlFreq.SelectedValue, Convert.ToInt32(txtCadenza.Text), txtDescrizione.Text.Trim(), Convert.ToInt32(ddlPrior.SelectedValue), chkImpFermo.Checked, Convert.ToInt32(ddlTipo.SelectedValue));
    }
    protected void ddlPrior_DataBound(object sender, EventArgs e) {
        // imposta P3 come default
        ddlPrior.SelectedIndex = 2;
    }

    #region FILTRI
    protected override void OnInit(EventArgs e) {
        base.OnInit(e);
        if (!this.Page.IsPostBack) {
            // The plant filter is given its data source during init on the first request.
            mod_filtroImpianto.ods = this.odsImpianti;
        }
    }
    public void eh_selectedImpianto(object sender, EventArgs e) {
        checkFixOds();
    }

    private void checkFixOds() {
        // A filter value of 0 removes the plant condition. A positive value adds a condition on
        // conditio. A negative value only clears the machine selection and leaves the filter as it
        // was.
        if (mod_filtroImpianto.valoreInt != 0) {
            this.listMacchine.SelectedIndex = -1;
            if (mod_filtroImpianto.valoreInt > 0) {
                // The {0} placeholder is filled from the data source's filter parameters, which
                // ObjectDataSource formats into FilterExpression.
                this.odsMacchine.FilterExpression = "(label LIKE '%{0}%') AND conditio = " + mod_filtroImpianto.valore;
                this.odsMacchine.DataBind();
            }
        } else {
            this.odsMacchine.FilterExpression = "(label LIKE '%{0}%')";
            this.odsMacchine.DataBind();
        }
    }
    protected void txtCercaMacchine_TextChanged(object sender, EventArgs e) {
        checkFixOds();
    }
    #endregion
}
