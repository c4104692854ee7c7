/*
 * Lists ordinary users and superusers in two grids and moves the selected user between them. It
 * does this by granting or revoking the GIM_SU right on application GIM, with the value of
 * configuration key autoEnrollCdc. After either action, both grids lose their selection and
 * rebind, so the moved user appears in the other list. With no selection, a translated warning is
 * shown instead. Header link texts of both grids are translated on each bind.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GIM_data;
using SteamWare;
using SteamWare.memLayer;
using static SteamWare.user_std;

public partial class mod_gestUtentiGIM : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every load, postbacks included, so the labels and buttons are always set to
        // translated text.
        traduciObj();
    }

    // traduce textemento standard page
    void traduciObj()
    {
        lblUsers.Text = traduci("ElencoUtentiStd");
        lblSuperusers.Text = traduci("ElencoElUtentiSU");
        btnPromuovi.Text = traduci("promuoviUtente");
        btnDeclassa.Text = traduci("declassaUtente");
    }

    // wrapper per UtSn.Traduci
    public String traduci(Object lemma)
    {
        return UtSn.Traduci(lemma.ToString());
    }

    protected void btnResetU_Click(object sender, EventArgs e)
    {
        resetSelezioneUser();
        // Resetting the selection also hides any warning left by an earlier promote or demote
        // without a selection.
        lblWarning.Visible = false;
    }

    // gestione reset Selezione
    public void resetSelezioneUser()
    {
        grViewUsers.SelectedIndex = -1;
        grViewUsers.DataBind();
    }

    protected void btnResetSU_Click(object sender, EventArgs e)
    {
        resetSelezioneSuperUser();
        lblWarning.Visible = false;
    }

    public void resetSelezioneSuperUser()
    {
        grViewSuperusers.SelectedIndex = -1;
        grViewSuperusers.DataBind();
    }
 
// click for change right to item
    // promote to superuser
    protected void btnPromuovi_Click(object sender, EventArgs e)
    {
        // se è stato selezionato un utente procede
        if (grViewUsers.SelectedIndex != -1)
        {
            lblWarning.Visible = false;
            // SelectedValue is the data key of the row selected in the ordinary-users grid, passed
            // as a string along with the configured autoEnrollCdc value.
            UtSn.assegnaDirittoUtente(grViewUsers.SelectedValue.ToString(),
                ML.confReadString("autoEnrollCdc"),
                "GIM", "GIM_SU");
        }
        else
        {
            lblWarning.Visible = true;
            lblWarning.Text = traduci("utenteNonSelezionato");
        }
        // deselez utente
        resetSelezioneUser();
        // aggiorna grid 
        grViewUsers.DataBind();
        // deselez superU
        resetSelezioneSuperUser();
        // aggiorna grid 
        grViewSuperusers.DataBind();
    }
    // demote from superuser
    protected void btnDeclassa_Click(object sender, EventArgs e)
    {
        // se è stato selezionato un utente procede
        if (grViewSuperusers.SelectedIndex != -1)
        {
            lblWarning.Visible = false;
            // Mirrors promotion: the same application, right and configuration value are used, but
            // the right is removed from the selected superuser's key.
            UtSn.rimuoviDirittoUtente(grViewSuperusers.SelectedValue.ToString(),
                ML.confReadString("autoEnrollCdc"),
                "GIM", "GIM_SU");
        }
        else
        {
            lblWarning.Visible = true;
            lblWarning.Text = traduci("utenteNonSelezionato");
        }
        // deselez utente
        resetSelezioneUser();
        // aggiorna grid 
        grViewUsers.DataBind();
        // deselez superU
        resetSelezioneSuperUser();
        // aggiorna grid 
        grViewSuperusers.DataBind();
    }

    // databound sui dati della gridview, per tradurre le intestazioni
    protected void grViewUsers_DataBound(Object sender, EventArgs e)
    {
        if (grViewUsers.Rows.Count > 0)
        {// traduce titoli
            foreach (TableCell tab in grViewUsers.HeaderRow.Cells)
            {
                try
                {
                    // A header cell whose first control is not a LinkButton throws on the cast and
                    // keeps its original text.
                    LinkButton _link = (LinkButton)tab.Controls[0];
                    _link.Text = traduci(_link.Text);
                }
                catch
                {
                }
            }
        }
    }

    // databound sui dati della gridview, per tradurre le intestazioni
    protected void grViewSuperusers_DataBound(Object sender, EventArgs e)
    {
        if (grViewSuperusers.Rows.Count > 0)
        {// traduce titoli
            foreach (TableCell tab in grViewSuperusers.HeaderRow.Cells)
            {
                try
                {
                    // Same translation as the users grid; it runs only when the grid has rows,
                    // because the header row is not rendered otherwise.
                    LinkButton _link = (LinkButton)tab.Controls[0];
                    _link.Text = traduci(_link.Text);
                }
                catch
                {
                }
            }
        }

    }
}
