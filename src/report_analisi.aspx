<%@ Page Language="C#" AutoEventWireup="true" Inherits="report_analisi" MasterPageFile="~/ajaxTitle.Master" %>
<%@ Register Src="~/mod_reportInterventi.ascx" TagPrefix="uc" TagName="mod_reportInterventi" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:mod_reportInterventi ID="mod_reportInterventi1" runat="server" />
</asp:Content>
