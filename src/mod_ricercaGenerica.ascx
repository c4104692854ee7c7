<%@ Control Language="C#" AutoEventWireup="true" Inherits="mod_ricercaGenerica" %>
<div class="ricerca">
    <asp:TextBox ID="txtCerca" runat="server" AutoPostBack="true" OnTextChanged="txtCerca_TextChanged" />
    <asp:Button ID="btnCerca" runat="server" OnClick="btnCerca_Click" CausesValidation="false" />
</div>
