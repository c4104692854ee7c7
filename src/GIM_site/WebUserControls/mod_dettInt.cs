using System;
using System.Collections;
using System.Web.UI.WebControls;
using SteamWare;

namespace GIM_site.WebUserControls
{
    /// <summary>
    /// Base dei moduli di dettaglio intervento: FormView sull'intervento selezionato
    /// (numIntMtz_sel in sessione) in sola lettura o in modifica.
    /// </summary>
    public class mod_dettInt : ApplicationUserControl
    {
        protected FormView fvDett;

        /// <summary>
        /// sollevato dopo il salvataggio riuscito o l'annullamento: la pagina torna alla sola lettura
        /// </summary>
        public event EventHandler eh_updated;

        public bool userCanEditData { get; set; }

        /// <summary>
        /// mostra il link al consumo ricambi dell'intervento
        /// </summary>
        public bool showMR { get; set; }

        public FormViewMode currMode
        {
            get { return fvDett.CurrentMode; }
            set { fvDett.ChangeMode(value); }
        }

        public void doUpdate()
        {
            fvDett.DataBind();
        }

        protected void fvDett_DataBound(object sender, EventArgs e)
        {
            HyperLink hl = fvDett.FindControl("hlConsRic") as HyperLink;
            if (hl != null) hl.Visible = showMR;
        }

        protected void fvDett_ItemUpdated(object sender, FormViewUpdatedEventArgs e)
        {
            // se il salvataggio fallisce (es. una data errata) resta in modifica con i valori scritti
            if (e.Exception != null)
            {
                e.ExceptionHandled = true;
                e.KeepInEditMode = true;
                return;
            }
            eh_updated?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Mono rimette come stringhe vuote i campi facoltativi lasciati vuoti: diventano null
        /// </summary>
        protected void ods_Updating(object sender, ObjectDataSourceMethodEventArgs e)
        {
            foreach (object chiave in new ArrayList(e.InputParameters.Keys))
                if ("".Equals(e.InputParameters[chiave])) e.InputParameters[chiave] = null;
        }

        protected void fvDett_ModeChanging(object sender, FormViewModeEventArgs e)
        {
            if (!e.CancelingEdit) return;
            fvDett.ChangeMode(FormViewMode.ReadOnly);
            eh_updated?.Invoke(this, new EventArgs());
        }
    }

    /// <summary>
    /// dettaglio intervento: sola lettura e compilazione dei dati di chiusura
    /// </summary>
    public class mod_dettInt_default : mod_dettInt { }

    /// <summary>
    /// dettaglio intervento: modifica di tutti i campi
    /// </summary>
    public class mod_dettInt_full : mod_dettInt { }
}
