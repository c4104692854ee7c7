/*
 * Vocabulary page. Selecting a value in Mod_vocabolario shows and refreshes Mod_lemmiVocab;
 * resetting the selection hides it and removes lemma_sel from the session.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public class vocabolario : SteamWare.UserPage
{

    protected mod_vocabolario Mod_vocabolario1;
    protected mod_lemmiVocab Mod_lemmiVocab1;

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        Mod_vocabolario1.eh_selezioneValore += new EventHandler(Mod_vocabolario1_eh_selezioneValore);
        Mod_vocabolario1.eh_resetSelezione += new EventHandler(Mod_vocabolario1_eh_resetSelezione);
        // The lemma control is hidden on each request here, after its handlers are attached. A
        // selection event later in the same request shows it again.
        Mod_lemmiVocab1.Visible = false;
    }

    void Mod_vocabolario1_eh_resetSelezione(object sender, EventArgs e)
    {
        Mod_lemmiVocab1.Visible = false;
        this.Session.Remove("lemma_sel");
    }

    void Mod_vocabolario1_eh_selezioneValore(object sender, EventArgs e)
    {
        Mod_lemmiVocab1.Visible = true;
        Mod_lemmiVocab1.doUpdate();
    }

    /// <summary>
    /// Handlers are detached on unload, matching the subscriptions made in OnInit.
    /// </summary>
    protected override void OnUnload(EventArgs e)
    {
        base.OnUnload(e);
        Mod_vocabolario1.eh_selezioneValore -= new EventHandler(Mod_vocabolario1_eh_selezioneValore);
        Mod_vocabolario1.eh_resetSelezione -= new EventHandler(Mod_vocabolario1_eh_resetSelezione);
    }
}
