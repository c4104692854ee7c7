/*
 * Drives the report page: a period chooser, the list boxes listImpianti, listMacchine and
 * listaStati, two option check boxes, and links to PDF and Excel reports. Each list's selection is
 * mirrored into per-user filter rows through the TA_app.obj adapters, keyed by the AD user name.
 * The PDF links carry the period and the check-box options in their URL. The links are rebuilt on
 * first load, whenever mod_periodoAnalisi1 raises eh_doUpdate, and whenever either check box
 * changes.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public class mod_reportInterventi : System.Web.UI.UserControl
{
    protected mod_periodoAnalisi mod_periodoAnalisi1;
    protected Label lblImpiantiInteressati;
    protected TextBox txtCercaImpianti;
    protected ListBox listImpianti;
    protected ObjectDataSource odsImpianti;
    protected Label lblMacchineInteressate;
    protected TextBox txtCercaMacchine;
    protected ListBox listMacchine;
    protected ObjectDataSource odsMacchine;
    protected Label lblMostraStati;
    protected ListBox listaStati;
    protected ObjectDataSource ods;
    protected CheckBox chkShowOnlyMacchFerma;
    protected CheckBox chkShowMtzPrev;
    protected Label lblReportInterventi;
    protected HyperLink hlElencoInterventi_Pdf;
    protected HyperLink hlExcelExportIntExt;
    protected Label lblReportMTBFMTTR;
    protected HyperLink hlMTBF_MTTR_Pdf;
    protected HyperLink lnkGuidaPerReport;
    protected HtmlGenericControl divExcelExp;
    protected Label lblExcelExportAllData;
    protected HyperLink hlExcelExportAllData;
    protected Label lblExcelPowerPivot;
    protected HyperLink hlExcelPowerPivot;
    protected RadioButtonList rblFormato;
    protected Label lblExcelInstruction;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            traduciObj();
            // Child controls finish OnInit before this control does, so mod_periodoAnalisi1 has
            // already stored a range in session when this reads it.
            setDefaultValues();
            // The Excel export block's visibility comes from the "showExcelExpRep" configuration
            // flag and is set only on first load.
            divExcelExp.Visible = SteamWare.memLayer.ML.confReadBool("showExcelExpRep");
        }
    }

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);

        // Subscribed in OnInit, so the handler is attached before any postback event of the period
        // control fires.
        mod_periodoAnalisi1.eh_doUpdate += mod_periodoAnalisi1_eh_doUpdate;
    }

    private void mod_periodoAnalisi1_eh_doUpdate(object sender, EventArgs e)
    {
        setDefaultValues();
    }

    public string traduci(object lemma)
    {
        return SteamWare.user_std.UtSn.Traduci(lemma.ToString());
    }

    private void traduciObj()
    {
        lblMostraStati.Text = traduci("lblMostraStati");
        lblImpiantiInteressati.Text = traduci("lblImpiantiSel");
        lblMacchineInteressate.Text = traduci("lblMacchineSel");
        lnkGuidaPerReport.Text = traduci("lnkGuidaPerReport");
        lnkGuidaPerReport.NavigateUrl = string.Format("~/help/{0}/index.html", SteamWare.user_std.UtSn.lingua);

        lblReportInterventi.Text = traduci("lblReportInterventi");
        
        lblReportMTBFMTTR.Text = traduci("lblReportMTBFMTTR");

        lblExcelExportAllData.Text = traduci("lblExcelExportAllData");

        lblExcelPowerPivot.Text = traduci("lblExcelPowerPivot");

        lblExcelInstruction.Text = traduci("lblExcelInstruction");

        hlExcelExportIntExt.Text = traduci("lblExcelExportIntExt");

        chkShowOnlyMacchFerma.Text = traduci("chkShowOnlyMacchFerma");

        chkShowMtzPrev.Text = traduci("chkShowMtzPrev");

        hlElencoInterventi_Pdf.ToolTip = traduci("hlElencoInterventi_Pdf");

        hlMTBF_MTTR_Pdf.ToolTip = traduci("hlMTBF_MTTR_Pdf");

        hlExcelExportAllData.ToolTip = traduci("hlExcelExportAllData");

        hlExcelPowerPivot.ToolTip = traduci("hlExcelPowerPivot");

        hlExcelExportIntExt.ToolTip = traduci("hlExcelExportIntExt");
    }

    private void setDefaultValues()
    {
        hlElencoInterventi_Pdf.NavigateUrl = formattaUrl(reportRichiesto.repDettaglio, mod_periodoAnalisi1.intervalloAnalisi);
        hlMTBF_MTTR_Pdf.NavigateUrl = formattaUrl(reportRichiesto.repMTBFMTTR, mod_periodoAnalisi1.intervalloAnalisi);
    }

    private string formattaUrl(reportRichiesto tipo, SteamWare.intervalloDate periodo)
    {
        // The "exportFormat3" template receives {0} the report type as an int, {1} the start, {2}
        // the exclusive end and {3} the AD user name.
        string url = string.Format(SteamWare.memLayer.ML.confReadString("exportFormat3"), Convert.ToInt32(tipo), periodo.inizio, periodo.fine, SteamWare.user_std.UtSn.userNameAD);

        // mtzPrev
        if (chkShowMtzPrev.Checked)
        {
            // Both flags are always appended with an explicit true or false after "&", so they
            // extend whatever query the template produces.
            url += "&mtzPrev=true";
        }
        else
        {
            url += "&mtzPrev=false";
        }

        // onlyMacchFerm
        if (chkShowOnlyMacchFerma.Checked)
        {
            url += "&onlyMacchFerm=true";
        }
        else
        {
            url += "&onlyMacchFerm=false";
        }

        return url;
    }

    protected void listaStati_DataBound(object sender, EventArgs e)
    {
        foreach (ListItem item in ((ListBox)sender).Items)
        {
            // Every item except value "4" starts selected, and the selection is saved at once so
            // the filter rows match what is shown.
            if (item.Value != "4")
            {
                item.Selected = true;
            }
        }
        generaFiltroStati();
    }

    protected void listaStati_SelectedIndexChanged(object sender, EventArgs e)
    {
        generaFiltroStati();
    }

    /// <summary>
    /// Replaces the user's stored rows rather than merging: it deletes all of them, then inserts
    /// one row per selected item, so with nothing selected the user is left with no rows. Item
    /// values must parse as Int32, or Convert.ToInt32 throws.
    /// </summary>
    private void generaFiltroStati()
    {
        // svuoto
        TA_app.obj.taFiltSta.EmptyUserData(SteamWare.user_std.UtSn.userNameAD);

        foreach (ListItem item in listaStati.Items)
        {
            if (item.Selected)
            {
                TA_app.obj.taFiltSta.Insert(SteamWare.user_std.UtSn.userNameAD, Convert.ToInt32(item.Value));
            }
        }
    }

    protected void listImpianti_DataBound(object sender, EventArgs e)
    {
        foreach (ListItem item in ((ListBox)sender).Items)
        {
            // All items start selected, so the first report covers every listed entry until the
            // user narrows it.
            item.Selected = true;
        }
        generaFiltroImpianti();
    }

    protected void listImpianti_SelectedIndexChanged(object sender, EventArgs e)
    {
        generaFiltroImpianti();
    }

    /// <summary>
    /// Same replace-all pattern as generaFiltroStati, against taFiltImp.
    /// </summary>
    private void generaFiltroImpianti()
    {
        // svuoto
        TA_app.obj.taFiltImp.EmptyUserData(SteamWare.user_std.UtSn.userNameAD);

        foreach (ListItem item in listImpianti.Items)
        {
            if (item.Selected)
            {
                TA_app.obj.taFiltImp.Insert(SteamWare.user_std.UtSn.userNameAD, Convert.ToInt32(item.Value));
            }
        }
    }

    protected void listMacchine_DataBound(object sender, EventArgs e)
    {
        foreach (ListItem item in ((ListBox)sender).Items)
        {
            item.Selected = true;
        }
        generaFiltroMacchine();
    }

    protected void listMacchine_SelectedIndexChanged(object sender, EventArgs e)
    {
        generaFiltroMacchine();
    }

    /// <summary>
    /// Same pattern again, against taFiltMac.
    /// </summary>
    private void generaFiltroMacchine()
    {
        // svuoto
        TA_app.obj.taFiltMac.EmptyUserData(SteamWare.user_std.UtSn.userNameAD);

        foreach (ListItem item in listMacchine.Items)
        {
            if (item.Selected)
            {
                TA_app.obj.taFiltMac.Insert(SteamWare.user_std.UtSn.userNameAD, Convert.ToInt32(item.Value));
            }
        }
    }

    protected void chkShowMtzPrev_CheckedChanged(object sender, EventArgs e)
    {
        // The option is built into the link URLs, so a change must rebuild them.
        setDefaultValues();
    }

    protected void chkShowOnlyMacchFerma_CheckedChanged(object sender, EventArgs e)
    {
        setDefaultValues();
    }

    protected void rblFormato_SelectedIndexChanged(object sender, EventArgs e)
    {
        // "PRO" picks the PowerPivot workbook; any other value, including no selection, picks the
        // plain pivot workbook.
        if (rblFormato.SelectedValue == "PRO")
        {
            hlExcelPowerPivot.NavigateUrl = "~/Reports/WebGIM_PowerPivot.xlsx";
        }
        else
        {
            hlExcelPowerPivot.NavigateUrl = "~/Reports/WebGIM_PivotExcel.xlsx";
        }
    }
}
