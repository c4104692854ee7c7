<%@ Control Language="C#" AutoEventWireup="true" Inherits="mod_dettaglioIntervento" %>
<%@ Register Src="~/GIM_site/WebUserControls/mod_dettInt_default.ascx" TagPrefix="uc" TagName="mod_dettInt_default" %>
<%@ Register Src="~/GIM_site/WebUserControls/mod_dettInt_full.ascx" TagPrefix="uc" TagName="mod_dettInt_full" %>
<div>
    <asp:LinkButton ID="btnElenco" runat="server" CausesValidation="false" OnClick="btnElenco_Click" />
    <asp:Button ID="btnCompilaMtz" runat="server" CausesValidation="false" OnClick="btnCompilaMtz_Click" />
    <asp:Button ID="btnEditFull" runat="server" CausesValidation="false" OnClick="btnEditFull_Click" />
    <asp:Button ID="btnCancel" runat="server" CausesValidation="false" Visible="false" OnClick="btnCancel_Click" />
    <ajaxToolkit:ConfirmButtonExtender ID="cbeCancel" runat="server" TargetControlID="btnCancel" />
</div>
<uc:mod_dettInt_default ID="mod_dettInt_default" runat="server" />
<uc:mod_dettInt_full ID="mod_dettInt_full" runat="server" />
