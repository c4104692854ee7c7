<%@ Control Language="C#" AutoEventWireup="true" Inherits="mod_menuBottom" %>
<div class="piede">
    <asp:Label ID="lblApp" runat="server" /> <asp:Label ID="lblrev" runat="server" /> <asp:Label ID="lblCopyRight" runat="server" />
</div>
