using System;
using System.Web.UI.WebControls;
using SteamWare.DataWrap;

/// <summary>
/// traduzioni del lemma selezionato nel vocabolario (lemma_sel in sessione)
/// </summary>
public class mod_lemmiVocab : GIM_site.WebUserControls.mod_grigliaTabella
{
    protected void grView_RowUpdated(object sender, GridViewUpdatedEventArgs e)
    {
        // la traduzione cambiata vale dalla pagina successiva
        DW.resetVocabolario();
    }
}
