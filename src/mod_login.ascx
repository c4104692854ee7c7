<%@ Control Language="C#" AutoEventWireup="true" Inherits="mod_login" %>
<asp:Panel ID="pnlForzato" runat="server" DefaultButton="btnLogin">
    <asp:Label ID="lblDominio" runat="server" AssociatedControlID="txtDominio" /> <asp:TextBox ID="txtDominio" runat="server" /><br />
    <asp:Label ID="lblUtente" runat="server" AssociatedControlID="txtUtente" /> <asp:TextBox ID="txtUtente" runat="server" /><br />
    <asp:Button ID="btnLogin" runat="server" OnClick="btnLogin_Click" />
</asp:Panel>
<asp:Label ID="lblMessaggio" runat="server" CssClass="warning" />
