/*
 * Lets the user pick a machine family in mod_elFamMacch1, see the machines linked to it in
 * mod_elMacch2Fam1, and link more machines chosen in listMacchine. OnInit wires the child
 * controls' events. Selecting a family passes its index to the linked-machine control and shows
 * it, resetting the selection hides it, and removing a link refreshes the family list. The add
 * panel is toggled by btnShowAdd, whose label follows the panel's visibility. Adding inserts one
 * link row per selected machine and then refreshes both child controls.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GIM_data;
using SteamWare;
using SteamWare.memLayer;
using static SteamWare.user_std;

public partial class mod_famiglieMacchine : SteamWare.ApplicationUserControl
{
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
// define events
        mod_elFamMacch1.eh_selezioneValore += mod_elFamMacch1_eh_selezioneValore;
        mod_elFamMacch1.eh_resetSelezione += mod_elFamMacch1_eh_resetSelezione;
        // Removing a machine from a family refreshes the family list, in the same way
        // btnAddMacchine_Click refreshes it after adding, so its deletable state follows the
        // family's current links.
        mod_elMacch2Fam1.eh_delValore += mod_elMacch2Fam1_eh_delValore;
// translate controls
        traduciObj();
// assegna label a Show Add
        if (pnlSceltaMacchine.Visible)
        {
            // traduciObj, just above, always sets the "show" caption, so this step must come after
            // it to make the caption match the panel's actual visibility.
            btnShowAdd.Text = traduci("hideAddMacchine");
        }
        else
        {
            btnShowAdd.Text = traduci("showAddMacchine");
        }

        // The toggle button is usable only when isWritable() is true, so read-only users can still
        // see the panel state but not open it.
        btnShowAdd.Enabled = isWritable();
    }

    protected override void traduciObj()
    {
        // traduce controlli
        btnShowAdd.Text = traduci("showAddMacchine");
        btnAddMacchine.Text = traduci("AddMacchine2Fam");
        lblMacchineInteressate.Text = traduci("lblMacchineInteressate");
    }
//  gestione eventi
//      eventi macchine 2 famiglie
    private void mod_elMacch2Fam1_eh_delValore(object sender, EventArgs e)
    {
        // quindi aggiorno select
        mod_elFamMacch1.doUpdate();
    }

//      eventi famiglie macchine
    private void mod_elFamMacch1_eh_resetSelezione(object sender, EventArgs e)
    {
        mod_elMacch2Fam1.Visible = false;
    }
        
        /// <summary>
        /// The index has to be copied to mod_elMacch2Fam1 before it is shown, so that its grid
        /// lists the machines of the family just selected.
        /// </summary>
        private void mod_elFamMacch1_eh_selezioneValore(object sender, EventArgs e)
        {
        // aggiorna macchine associate
        // aggiorna datagrid macchine in aggiunta: passaggio id idxFamMacc_sel
        // alla UC mod_elMacch2Fam1
        mod_elMacch2Fam1.idxFamMacchSel = mod_elFamMacch1.idxFamMacc_sel;
        // rende visibile datagrid macchine in aggiunta
        mod_elMacch2Fam1.Visible = true;
    }

    protected void btnAddMacchine_Click(Object sender, EventArgs e)
    {
        // Both a family index other than -1 and at least one selected machine are required;
        // otherwise no link is inserted and a translated warning is shown.
        if (mod_elFamMacch1.idxFamMacc_sel != -1 && listMacchine.SelectedIndex != -1)
        {
            lblWarning.Visible = false;
        // ciclo su elementi selezionati macchine 
            foreach (ListItem  _item in listMacchine.Items )
            {
                if (_item.Selected)
                {
                    // Each selected item's value is parsed as a machine index, and the link insert
                    // runs once for each selected item.
                    associaMacchinaFamiglia(Convert.ToInt32(_item.Value), mod_elFamMacch1.idxFamMacc_sel);
                }
            }
        // aggiorna grid macchine associate
            mod_elMacch2Fam1.doUpdate();
            // la famiglia ora ha macchine: aggiorna la possibilità di cancellarla
            mod_elFamMacch1.doUpdate();
        
        } else
        {
            lblWarning.Visible = true;
            lblWarning.Text = traduci("pregoSelMacchFamMacch");
        }
    }

    bool associaMacchinaFamiglia(int idxMacchina, int idxFamMacc)
    {
        bool result = false;
        try
        {
            // Any exception from the insert is caught, so result stays false and the loop goes on
            // with the next machine.
            TA_app.obj.taMacc2Fam.InsertQuery(idxMacchina, idxFamMacc);
            result = true;
        }
        catch
        { }
        
        return result;
    }
    protected void btnShowAdd_Click(Object sender, EventArgs e)
    {
        // The panel visibility is flipped first, and the caption is then chosen from the new
        // state.
        pnlSceltaMacchine.Visible = !pnlSceltaMacchine.Visible;
        if (pnlSceltaMacchine.Visible)
        {
            btnShowAdd.Text = UtSn.Traduci("hideAddMacchine");
        }
        else
        {
            btnShowAdd.Text = UtSn.Traduci("showAddMacchine");
        }

    }
    protected void txtCercaMacchine_TextChanged(Object sender, EventArgs e)
    {
        }
}
