<%@ Page Language="C#" AutoEventWireup="true" Inherits="help" MasterPageFile="~/ajaxTitle.Master" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HyperLink ID="lnkHelp" runat="server" Target="_blank" />
</asp:Content>
