<%@ Control Language="C#" AutoEventWireup="true" Inherits="mod_periodoAnalisi" %>
<div class="periodo">
    <asp:Label ID="lblPeriodo" runat="server" />
    <asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" DataSourceID="odsPeriodi" DataTextField="label" DataValueField="value" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged" />
    <asp:TextBox ID="txtInizio" runat="server" AutoPostBack="true" OnTextChanged="txtInizio_TextChanged" Columns="10" />
    <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtInizio" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtInizio" Text="*" />
    <asp:TextBox ID="txtFine" runat="server" AutoPostBack="true" OnTextChanged="txtFine_TextChanged" Columns="10" />
    <ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="txtFine" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtFine" Text="*" />
</div>
<asp:ObjectDataSource ID="odsPeriodi" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.SelettoriTableAdapter" SelectMethod="getSelPeriodi" />
