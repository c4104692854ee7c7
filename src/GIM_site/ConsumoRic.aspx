<%@ Page Language="C#" AutoEventWireup="true" Inherits="GIM_site.ConsumoRic" MasterPageFile="~/ajaxTitle.Master" %>
<%@ Register Src="~/GIM_site/WebUserControls/mod_ricercaItem.ascx" TagPrefix="uc" TagName="mod_ricercaItem" %>
<%@ Register Src="~/GIM_site/WebUserControls/mod_MovMag2Int.ascx" TagPrefix="uc" TagName="mod_MovMag2Int" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HyperLink ID="hlReturn" runat="server" NavigateUrl="~/dettaglioIntervento.aspx" Text="Dettaglio intervento" />
    <uc:mod_ricercaItem ID="mod_ricercaItem" runat="server" />
    <uc:mod_MovMag2Int ID="mod_MovMag2Int" runat="server" />
</asp:Content>
