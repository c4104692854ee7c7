<%@ Control Language="C#" AutoEventWireup="true" Inherits="mod_dataOra" %>
<span class="dataOra">
    <asp:Label ID="lblData" runat="server" AssociatedControlID="txtData" /> <asp:TextBox ID="txtData" runat="server" Columns="10" />
    <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtData" />
    <asp:Panel ID="pnlDropDown" runat="server" style="display:inline">
        <asp:Label ID="lblOra" runat="server" /> <asp:DropDownList ID="ddlOra" runat="server" />
        <asp:Label ID="lblMin" runat="server" /> <asp:DropDownList ID="ddlMin" runat="server" />
    </asp:Panel>
    <asp:Panel ID="pnlText" runat="server" style="display:inline">
        <asp:Label ID="lblTime" runat="server" /> <asp:TextBox ID="txtTime" runat="server" Columns="5" />
        <ajaxToolkit:MaskedEditExtender ID="mee_Ora" runat="server" TargetControlID="txtTime" Mask="99:99" MaskType="Time" />
    </asp:Panel>
</span>
