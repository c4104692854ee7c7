    /*
     * Sets the page title by looking up the current page URL in the user's permission table and
     * translating that row's name.
     */
    using System;
    using System.Data;
    using System.Linq;
    using System.Web;
    using System.Web.UI.WebControls;

    using SteamWare;
    using SteamWare.memLayer;
    using static SteamWare.memLayer.ML;

    using SteamWare.DataWrap;
    using static SteamWare.DataWrap.DW;
    using static SteamWare.DataLayer_AnagGen;

    using static SteamWare.user_std;

    public class mod_pageTitleAndSearch : ApplicationUserControl {
        protected string _titolo;

        protected Label lblTitolo;
        protected System.Web.UI.UpdateProgress updtRicerca;

        protected override void traduciObj() {
            DataTable tmp = UtSn.permessi;
            // A null page becomes empty, and quotes are doubled so the value stays a valid Select
            // string literal.
            string paginaFiltro = (_paginaCorrente ?? "").Replace("'", "''");
            // No title when no permission row matches the page.
            PermessiRow pRow = (PermessiRow)tmp.Select($"URL = '{paginaFiltro}'").FirstOrDefault();
            if (pRow == null) return;
            // When several rows match, the first one gives the name.
            _titolo = pRow.NOME;
            lblTitolo.Text = traduci(_titolo);
        }
    }
