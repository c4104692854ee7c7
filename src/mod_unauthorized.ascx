<%@ Control Language="C#" AutoEventWireup="true" Inherits="mod_unauthorized" %>
<h2><asp:Label ID="lblTitolo" runat="server" /></h2>
<p><asp:Label ID="lblUtente" runat="server" /></p>
<asp:HyperLink ID="hlAutoEnroll" runat="server" NavigateUrl="~/autoEnroll.aspx" />
