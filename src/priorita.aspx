<%@ Page Language="C#" AutoEventWireup="true" Inherits="priorita" MasterPageFile="~/ajaxTitle.Master" %>
<%@ Register Src="~/mod_priorita.ascx" TagPrefix="uc" TagName="mod_priorita" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:mod_priorita ID="mod_priorita1" runat="server" />
</asp:Content>
