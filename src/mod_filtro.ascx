<%@ Control Language="C#" AutoEventWireup="true" Inherits="mod_filtro" %>
<span class="filtro">
    <asp:CheckBox ID="chkFilt" runat="server" AutoPostBack="true" OnCheckedChanged="chkFilt_CheckedChanged" />
    <asp:DropDownList ID="dlFilt" runat="server" AutoPostBack="true" Visible="false" DataTextField="label" DataValueField="value" OnSelectedIndexChanged="dlFilt_SelectedIndexChanged" />
    <asp:Label ID="where" runat="server" Visible="false" />
</span>
