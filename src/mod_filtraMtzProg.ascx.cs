/*
 * Hosts three mod_filtro instances, for plant, machine and type, and turns their selections into
 * the session values idxImpianto_filt, idxMacchina_filt and idxTipo_filt. It then raises
 * eh_newFiltroSel so the hosting page can reload its data. On the first request, fixOds gives each
 * filter its data source and translated captions. checkSelVal then shows the machine filter if a
 * machine filter value is already in session. Event handlers are attached on every load, postbacks
 * included.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SteamWare;
using SteamWare.memLayer;
using static SteamWare.user_std;
using GIM_data;

public partial class WebUserControls_mod_filtraMtzProg : SteamWare.UserControl
{
    // testo filtro 1
    protected string _idxGridView;
    // effettua operazioni di fix a livello di load della pagina
    protected void Page_Load(object sender, EventArgs e)
    {
        _idxGridView = "idxIntPro";
        if (!this.Page.IsPostBack)
        {
            // Assigning ods to a mod_filtro binds its dropdown at once, and the filters keep their
            // state in session, so this setup runs only on the first request.
            fixOds();
            checkSelVal();
        }
// define control events
        mod_filtroTipo.eh_selValore += mod_filtroTipo_eh_selValore;
        // Event subscriptions are not kept between requests in ASP.NET, so these handlers are
        // attached again on each postback.
        mod_filtroMacchina.eh_selValore += mod_filtroMacchina_eh_selValore;
        mod_filtroImpianto.eh_selValore += mod_filtroImpianto_eh_selValore;
    }

    void checkSelVal()
    {
        // A machine filter surviving in session from an earlier request means the machine selector
        // must be visible to show it.
        if (ML.isInSessionObject("idxMacchina_filt"))
        {
            mod_filtroMacchina.Visible = true;
        }
    }

// fixes di load
    void fixOds()
    {
//  fornisce ods a controlli
        mod_filtroImpianto.ods = odsImpianti;
        mod_filtroImpianto.txtMostraTutti = traduci("MostraTuttiImpianti");
        mod_filtroImpianto.txtMostraSoloSelez = traduci("SelezionaImpianti");
        mod_filtroMacchina.ods = odsMacchine;
        mod_filtroMacchina.txtMostraTutti = traduci("MostraTuttiMacchine");
        mod_filtroMacchina.txtMostraSoloSelez = traduci("SelezionaMacchine");
        mod_filtroTipo.ods = odsTipo;
        mod_filtroTipo.txtMostraTutti = traduci("MostraTuttiTipo");
        mod_filtroTipo.txtMostraSoloSelez = traduci("SelezionaTipo");
    }
//  gestione eventi
//   eventi di filtro impianto
    private void mod_filtroImpianto_eh_selValore(object sender, EventArgs e)
    {
        // valoreInt is 0 when the plant checkbox is off or the value is not numeric; in that case
        // the stored machine filter is dropped, so no machine filter remains without a plant.
        if (mod_filtroImpianto.valoreInt == 0)
        {
// resetta filtro macchina
            ML.emptySessionVal("idxMacchina_filt");
        }
// aggiorna pagina attiva
        raiseEvent();
    }

    /// <summary>
    /// A nonzero plant shows the machine filter (or resets it if it is already shown) and rebinds
    /// it to odsMacchine; plant 0 resets and hides it. The plant session value is then stored or
    /// cleared, and the machine value is always cleared before the event is raised.
    /// </summary>
    public void eh_selectedImpianto(Object sender, EventArgs e)
    {
        if (mod_filtroImpianto.valoreInt != 0)
        {
            if (!mod_filtroMacchina.Visible)
            {
                mod_filtroMacchina.Visible = true;
            }
            else
            {
                mod_filtroMacchina.reset();
            }
// aggiorno ods
            mod_filtroMacchina.ods = odsMacchine;
        }
        else
        {
            mod_filtroMacchina.reset();
            mod_filtroMacchina.Visible = false;

        }
        if (mod_filtroImpianto.valoreInt != 0)
        {
            // Example: plant 5 stores 5 under idxImpianto_filt, while 0 removes the key entirely
            // rather than storing 0.
            ML.setSessionVal("idxImpianto_filt", mod_filtroImpianto.valoreInt);
        }
        else
        {
            ML.emptySessionVal("idxImpianto_filt");
        }
        ML.emptySessionVal("idxMacchina_filt");
// aggiorna pagina attiva
        raiseEvent();
    }

//   eventi di filtro macchina
    void mod_filtroMacchina_eh_selValore(object sender, EventArgs e)
    {
        // aggiorno filtro
        if (mod_filtroMacchina.valoreInt != 0)
        {
            // A nonzero machine index is stored; 0, meaning unchecked or not numeric, removes the
            // key so no machine restriction applies.
            ML.setSessionVal("idxMacchina_filt", mod_filtroMacchina.valoreInt);
        }
        else
        {
            ML.emptySessionVal("idxMacchina_filt");
        }
        // aggiorna pagina attiva
        raiseEvent();

    }

//   eventi di filtro tipo tempo
    void mod_filtroTipo_eh_selValore(object sender, EventArgs e)
    {
        // aggiorno filtro
        if (mod_filtroTipo.valoreInt != 0)
        {
            // Same rule as the machine filter: 0 clears idxTipo_filt instead of storing it.
            ML.setSessionVal("idxTipo_filt", mod_filtroTipo.valoreInt);
        }
        else
        {
            ML.emptySessionVal("idxTipo_filt");
        }
        // aggiorna pagina attiva
        raiseEvent();
    }
#region interfaccia pubblica
    public event EventHandler eh_newFiltroSel;
    // lancia segnalazione di selezione avvenuta
    void raiseEvent()
    {
        // With no subscribers the event field is null, so the check prevents a
        // NullReferenceException.
        if (eh_newFiltroSel != null)
        {
            eh_newFiltroSel(this, new EventArgs());
        }
    }
#endregion
}
