<%@ Control Language="C#" AutoEventWireup="true" Inherits="mod_menuTop" %>
<div class="testata">
    <asp:Label ID="lblTitle" runat="server" CssClass="titolo" />
    <asp:Label ID="lblMessUtente" runat="server" /> <asp:Label ID="lblMessUtenteEn" runat="server" />
    | <asp:LinkButton ID="lblUser" runat="server" OnClick="lblUser_Click" CausesValidation="false" />
    | <asp:Label ID="lblDateTime" runat="server" />
    <asp:Timer ID="Timer1" runat="server" OnTick="Timer1_Tick" />
    | <asp:LinkButton ID="lnkShowHide" runat="server" OnClick="lnkShowHide_Click" CausesValidation="false" />
    | <asp:LinkButton ID="btnUpdate" runat="server" OnClick="btnUpdate_Click" CausesValidation="false" />
    | <asp:LinkButton ID="btnLogOut" runat="server" OnClick="btnLogOut_Click" CausesValidation="false" />
    <asp:HyperLink ID="lnkHelp" runat="server" Target="_blank"><asp:Image ID="imgHelp" runat="server" ImageUrl="~/images/help.png" AlternateText="?" /></asp:HyperLink>
</div>
