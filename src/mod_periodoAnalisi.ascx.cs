/*
 * Keeps the analysis date range in session under "_intervallo", with its bounds also copied to
 * "_inizio" and "_fine", and lets the user change it through a preset drop-down or two calendar
 * text boxes. The stored end is exclusive, one day past the last day shown: a date typed in the
 * end box gains a day when stored, and every display subtracts one. OnInit loads the range from
 * session or creates a one-month default. Preset and text changes rebuild the range, write it
 * through intervalloAnalisi and raise eh_doUpdate so a host control can react. doUpdate lets that
 * host redisplay the stored range.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public class mod_periodoAnalisi : System.Web.UI.UserControl
{
    /// <summary>
    /// Filled only by aggiornaPeriodo from the two text boxes; other code reads the copy stored in
    /// session.
    /// </summary>
    protected SteamWare.intervalloDate _intervallo;

    protected Label lblPeriodo;
    protected TextBox txtInizio;
    protected AjaxControlToolkit.CalendarExtender CalendarExtender1;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected TextBox txtFine;
    protected AjaxControlToolkit.CalendarExtender CalendarExtender2;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected DropDownList DropDownList1;
    protected ObjectDataSource odsPeriodi;

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);

        // Runs on every request, so the session holds a range before Page_Load and before any host
        // reads intervalloAnalisi.
        setIntervallo();
    }

    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        SteamWare.intervalloDate periodo = new SteamWare.intervalloDate();

        SteamWare.datario d = new SteamWare.datario();
        // A value matched by no case leaves periodo as a fresh intervalloDate, and that is what gets
        // stored as the period.
        switch (DropDownList1.SelectedValue)
        {
            case "1_today": // oggi,
                periodo = d.giornata(DateTime.Now);
                break;
            case "2_yesterday": // ieri,
                periodo = d.giornata(DateTime.Now.AddDays(-1));
                break;
            case "3_last_7": //ultimi 7 giorni,
                periodo = d.ultimiGiorni(DateTime.Now, 7);
                break;
            case "4_this_week": //questa settimana,
                periodo = d.questaSett(DateTime.Now);
                break;
            case "5_last_30": //ultimi 30 giorni,
                periodo = d.ultimiGiorni(DateTime.Now, 30);
                break;
            case "6_this_month": //questo mese,
                periodo = d.questoMese(DateTime.Now);
                break;
            case "7_last_month": //scorso mese,
                periodo = d.estremiMese(DateTime.Now.AddMonths(-1));
                break;
            case "8_this_year": //quest'anno,
                periodo = d.estremiAnno(DateTime.Now);
                break;
            case "9_last_year": //l'anno scorso
                periodo = d.estremiAnno(DateTime.Now.AddYears(-1));
                break;
        }
        // Goes through the property setter, which also refreshes "_inizio" and "_fine".
        intervalloAnalisi = periodo;

        // aggiorno dati
        aggiornaDateMostrate();
    }

    private void aggiornaDateMostrate()
    {
        txtInizio.Text = intervalloAnalisi.inizio.ToString(SteamWare.memLayer.ML.CRS("ddMMyyyy"));
        // The stored end is exclusive, so the box shows the day before it; a range ending at
        // midnight after day D shows D.
        txtFine.Text = intervalloAnalisi.fine.AddDays(-1).ToString(SteamWare.memLayer.ML.CRS("ddMMyyyy"));
        reportUpdate();
    }

    private void setIntervallo()
    {
        SteamWare.intervalloDate intermedio;
        try
        {
            // A missing session key (first visit) is treated like a wrong type: the catch sets the default.
            intermedio = (SteamWare.intervalloDate)Session["_intervallo"] ?? throw new InvalidCastException();
        }
        catch
        {
            // The default end is tomorrow at midnight and the start is one month earlier. If today
            // is day D, the boxes show the day after D one month back, through D.
            intermedio = new SteamWare.intervalloDate();
            // by default tutto un mese...
            intermedio.fine = DateTime.Today.AddDays(1);
            intermedio.inizio = intermedio.fine.AddMonths(-1);
            Session["_intervallo"] = intermedio;
            Session["_inizio"] = intermedio.inizio;
            Session["_fine"] = intermedio.fine;
        }

        txtInizio.Text = intermedio.inizio.ToString(SteamWare.memLayer.ML.CRS("ddMMyyyy"));
        txtFine.Text = intermedio.fine.AddDays(-1).ToString(SteamWare.memLayer.ML.CRS("ddMMyyyy"));
    }

    public string traduci(object lemma)
    {
        return SteamWare.user_std.UtSn.Traduci(lemma.ToString());
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // These texts are set only on the first request; view state carries them across postbacks.
        if (!this.Page.IsPostBack)
        {
            lblPeriodo.Text = traduci("periodoRif");
            txtInizio.ToolTip = traduci("inizioPeriodo");
            txtFine.ToolTip = traduci("finePeriodo");

            CalendarExtender1.Format = SteamWare.memLayer.ML.CRS("ddMMyyyy");
            CalendarExtender2.Format = SteamWare.memLayer.ML.CRS("ddMMyyyy");
        }
    }

    protected void txtInizio_TextChanged(object sender, EventArgs e)
    {
        // A hand-edited date no longer matches a preset, so the list goes back to its first item.
        DropDownList1.SelectedIndex = 0;
        if (txtInizio.Text == "")
        {
            txtInizio.Text = DateTime.Now.ToString(SteamWare.memLayer.ML.CRS("ddMMyyyy"));
        }
        else
        {
            // Parses the typed text with the configured culture and rewrites it in the display
            // format, so the box holds the normalized form that aggiornaPeriodo parses again.
            txtInizio.Text = WebGimUtils.convDate(txtInizio.Text, SteamWare.memLayer.ML.CRS("ddMMyyyy"), SteamWare.memLayer.ML.CRS("culture")).ToString(SteamWare.memLayer.ML.CRS("ddMMyyyy"));
        }

        aggiornaPeriodo();
    }

    /// <summary>
    /// Rebuilds the range from both boxes, so both must hold parseable dates. The start keeps any
    /// time part, while the end is cut to midnight and moved one day later to stay exclusive.
    /// </summary>
    private void aggiornaPeriodo()
    {
        _intervallo = new SteamWare.intervalloDate();
        _intervallo.inizio = WebGimUtils.convDate(txtInizio.Text, SteamWare.memLayer.ML.CRS("ddMMyyyy"), SteamWare.memLayer.ML.CRS("culture"));
        _intervallo.fine = WebGimUtils.convDate(txtFine.Text, SteamWare.memLayer.ML.CRS("ddMMyyyy"), SteamWare.memLayer.ML.CRS("culture")).Date.AddDays(1);

        intervalloAnalisi = _intervallo;
        reportUpdate();
    }

    protected void txtFine_TextChanged(object sender, EventArgs e)
    {
        DropDownList1.SelectedIndex = 0;
        if (txtFine.Text == "")
        {
            // An empty end box becomes tomorrow, and aggiornaPeriodo then adds another day, so the
            // stored end is midnight two days after today.
            txtFine.Text = DateTime.Now.AddDays(1).ToString(SteamWare.memLayer.ML.CRS("ddMMyyyy"));
        }
        else
        {
            txtFine.Text = WebGimUtils.convDate(txtFine.Text, SteamWare.memLayer.ML.CRS("ddMMyyyy"), SteamWare.memLayer.ML.CRS("culture")).ToString(SteamWare.memLayer.ML.CRS("ddMMyyyy"));
        }

        aggiornaPeriodo();
    }

    /// <summary>
    /// Raises eh_doUpdate only when a handler is attached; mod_reportInterventi subscribes to it to
    /// rebuild its report links.
    /// </summary>
    protected void reportUpdate()
    {
        if (eh_doUpdate != null) eh_doUpdate(this, new EventArgs());
    }

    /// <summary>
    /// The getter returns null when nothing is stored. The setter needs a non-null value because it
    /// reads that value's bounds.
    /// </summary>
    public SteamWare.intervalloDate intervalloAnalisi
    {
        get
        {
            return (SteamWare.intervalloDate)Session["_intervallo"];
        }

        set
        {
            Session["_intervallo"] = value;
            Session["_inizio"] = value.inizio;
            Session["_fine"] = value.fine;
        }
    }

    public event EventHandler eh_doUpdate;

    public void doUpdate()
    {
        aggiornaDateMostrate();
    }

    /// <summary>
    /// Shows the first drop-down item without touching the stored range.
    /// </summary>
    public void setPeriodoFree()
    {
        DropDownList1.SelectedIndex = 0;
    }
}
