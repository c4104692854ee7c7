<%@ Page Language="C#" AutoEventWireup="true" Inherits="elencoRichieste" MasterPageFile="~/ajaxSearch.Master" %>
<%@ Register Src="~/mod_filtraMtzProg.ascx" TagPrefix="uc" TagName="mod_filtraMtzProg" %>
<%@ Register Src="~/mod_elencoRichieste.ascx" TagPrefix="uc" TagName="mod_elencoRichieste" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:mod_filtraMtzProg ID="mod_filtraMtzProg" runat="server" />
    <uc:mod_elencoRichieste ID="mod_elencoRichieste1" runat="server" />
</asp:Content>
