<%@ Control Language="C#" AutoEventWireup="true" Inherits="mod_main_help" %>
<div class="help">
    <h3><asp:Label ID="lblTitle" runat="server" /></h3>
    <p><asp:Label ID="lblMess" runat="server" /></p>
    <ul>
        <li><asp:HyperLink ID="hlInsertRichiesta" runat="server" NavigateUrl="~/insertRichiesta.aspx" Text="Nuova richiesta" /></li>
        <li><asp:HyperLink ID="hlElencoRichieste" runat="server" NavigateUrl="~/elencoRichieste.aspx" Text="Elenco richieste" /></li>
        <li><asp:HyperLink ID="hlMtzProg" runat="server" NavigateUrl="~/mtzProg.aspx" Text="Manutenzione programmata" /></li>
        <li><asp:HyperLink ID="hlConsRic" runat="server" NavigateUrl="~/GIM_site/ConsumoRic.aspx" Text="Consumo ricambi" CssClass='<%# checkShow("GIM_SU") %>' /></li>
        <li><asp:HyperLink ID="hlMagRic" runat="server" NavigateUrl="~/GIM_site/AnagTags.aspx" Text="Magazzino ricambi" CssClass='<%# checkShow("GIM_SU") %>' /></li>
    </ul>
</div>
