/*
 * Search box that saves its trimmed text in session under "valoreCercato", keeps the earlier value
 * under "valoreCercatoPrev", and notifies the host through eh_nuovaRicerca. When cercaMatricole or
 * cercaUsername is set, it also looks up users matching the text and stores their MATRICOLA or
 * USER_NAME values in session as a quoted, comma-separated list. On a first request the box is
 * refilled from the saved text, so the last search reappears when the page is opened again within
 * the session.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SteamWare;
public class mod_ricercaGenerica : SteamWare.ApplicationUserControl
{
    protected bool _cercaMatricole = false; // per default cerco sempre per nome, attivo se voglio anche per matricola...
    protected bool _cercaUsername = false; // per default cerco sempre per nome, attivo se voglio anche per username...
    protected bool _cercaModelli = false; // per default non cerco i modelli... ma questo è il master per dire effettivamente di cercare nella tabella modelli...
    protected bool _cercaMag = false; // per default cerco su tutti i modelli... questo per effettivamente filtrare x nome modello solo su magazzino

    protected TextBox txtCerca;
    protected Button btnCerca;

    public event EventHandler eh_nuovaRicerca;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        if (!this.Page.IsPostBack)
        {
            btnCerca.Text = traduci("btnCerca");
        }

        // updateText acts only on non-postback requests, so calling it on every load never
        // overwrites what the user typed.
        updateText();
    }

    protected void txtCerca_TextChanged(object sender, EventArgs e)
    {
        salvaCerca();
    }

    protected void btnCerca_Click(object sender, EventArgs e)
    {
        salvaCerca();
    }

    protected string testoRicerca
    {
        get
        {
            return txtCerca.Text.Trim();
        }

        set
        {
            txtCerca.Text = value;
        }
    }

    protected void salvaCerca()
    {

        // Copied before the new value is written, so the previous search stays available.
        memLayer.ML.setSessionVal("valoreCercatoPrev", memLayer.ML.StringSessionObj("valoreCercato"));

        // Clearing the box wipes the stored search and the matricola list but raises no event.
        if (testoRicerca == "")
        {
            memLayer.ML.emptySessionVal("valoreCercato");
            memLayer.ML.emptySessionVal("listaMatricoleSearch");
        }
        else
        {
            memLayer.ML.setSessionVal("valoreCercato", testoRicerca);

            if (_cercaMatricole)
            {
                salvaCercaMatricole();
            }

            if (_cercaUsername)
            {
                salvaCercaUsername();
            }

            // mando evento segnalazione al padre
            if (eh_nuovaRicerca != null) eh_nuovaRicerca(this, new EventArgs());
        }
    }

    /// <summary>
    /// Each matching value is followed by ", " and the last two characters are then cut. Two rows A
    /// and B give "'A', 'B'", and no rows give an empty string.
    /// </summary>
    protected void salvaCercaMatricole()
    {
        SteamWare.DataLayer_AnagGen.UTENTEDataTable dt = SteamWare.DataWrap.DW.taUtente.getByRicercaNomeCognome(testoRicerca);

        string listaOut = "";
        foreach (SteamWare.DataLayer_AnagGen.UTENTERow rr in dt)
        {
            listaOut += string.Format("'{0}', ", rr.MATRICOLA);
        }
        // tolgo ultima virgola
        if (listaOut.Length > 0)
        {
            listaOut = listaOut.Remove(listaOut.Length - 2);
        }
        memLayer.ML.setSessionVal("listaMatricoleSearch", listaOut);
    }

    /// <summary>
    /// Same construction as salvaCercaMatricole, over USER_NAME, stored under
    /// "listaUsernameSearch".
    /// </summary>
    protected void salvaCercaUsername()
    {
        SteamWare.DataLayer_AnagGen.UTENTEDataTable dt = SteamWare.DataWrap.DW.taUtente.getByRicercaNomeCognome(testoRicerca);

        string listaOut = "";
        foreach (SteamWare.DataLayer_AnagGen.UTENTERow rr in dt)
        {
            listaOut += string.Format("'{0}', ", rr.USER_NAME);
        }
        // tolgo ultima virgola
        if (listaOut.Length > 0)
        {
            listaOut = listaOut.Remove(listaOut.Length - 2);
        }
        memLayer.ML.setSessionVal("listaUsernameSearch", listaOut);
    }

    public void updateText()
    {
        if (memLayer.ML.StringSessionObj("valoreCercato") != "" && !this.Page.IsPostBack)
        {
            testoRicerca = memLayer.ML.StringSessionObj("valoreCercato");
        }
    }

    /// <summary>
    /// Defaults to false and takes effect only if set before a search is saved.
    /// </summary>
    public bool cercaMatricole
    {
        get
        {
            return _cercaMatricole;
        }

        set
        {
            _cercaMatricole = value;
        }
    }

    public bool cercaUsername
    {
        get
        {
            return _cercaUsername;
        }

        set
        {
            _cercaUsername = value;
        }
    }
}
