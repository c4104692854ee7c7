<%@ Page Language="C#" AutoEventWireup="true" Inherits="dettaglioIntervento" MasterPageFile="~/ajaxTitle.Master" %>
<%@ Register Src="~/mod_dettaglioIntervento.ascx" TagPrefix="uc" TagName="mod_dettaglioIntervento" %>
<%@ Register Src="~/mod_fixCal.ascx" TagPrefix="uc" TagName="mod_fixCal" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:mod_fixCal ID="mod_fixCal1" runat="server" />
    <uc:mod_dettaglioIntervento ID="mod_dettaglioIntervento1" runat="server" />
</asp:Content>
