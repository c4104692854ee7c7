<%@ Control Language="C#" AutoEventWireup="true" Inherits="mod_insertRichiesta" %>
<%@ Register Src="~/mod_dataOra.ascx" TagPrefix="uc" TagName="mod_dataOra" %>
<table>
    <tr><td><asp:Label ID="lblImpianto" runat="server" AssociatedControlID="ddlImpianto" /></td>
        <td><asp:DropDownList ID="ddlImpianto" runat="server" AutoPostBack="true" CausesValidation="false" DataSourceID="odsImpianti" DataTextField="label" DataValueField="value" /></td></tr>
    <tr><td><asp:Label ID="lblMacchina" runat="server" AssociatedControlID="ddlMacchina" /></td>
        <td><asp:DropDownList ID="ddlMacchina" runat="server" DataSourceID="odsMacchine" DataTextField="label" DataValueField="value" />
            <asp:RequiredFieldValidator ID="rfvMacchina" runat="server" ControlToValidate="ddlMacchina" Text="*" CssClass="warning" /></td></tr>
    <tr><td><asp:Label ID="lblTipo" runat="server" AssociatedControlID="ddlTipo" /></td>
        <td><asp:DropDownList ID="ddlTipo" runat="server" DataSourceID="odsTipo" DataTextField="label" DataValueField="value" /></td></tr>
    <tr><td><asp:Label ID="lblPriorita" runat="server" AssociatedControlID="ddlPriorita" /></td>
        <td><asp:DropDownList ID="ddlPriorita" runat="server" DataSourceID="odsPriorita" DataTextField="descrizione" DataValueField="idxPriorita" /></td></tr>
    <tr><td><asp:Label ID="lblAmbito" runat="server" AssociatedControlID="ddlAmbito" /></td>
        <td><asp:DropDownList ID="ddlAmbito" runat="server" DataSourceID="odsAmbito" DataTextField="descrizione" DataValueField="idxAmbito" /></td></tr>
    <tr><td><asp:Label ID="lblDescrizione" runat="server" AssociatedControlID="txtDescrizione" /></td>
        <td><asp:TextBox ID="txtDescrizione" runat="server" Columns="80" />
            <asp:RequiredFieldValidator ID="rfvDescrizione" runat="server" ControlToValidate="txtDescrizione" Display="Dynamic" CssClass="warning" /></td></tr>
    <tr><td><asp:CheckBox ID="chkFermo" runat="server" /></td>
        <td><uc:mod_dataOra ID="mod_dataOra1" runat="server" /></td></tr>
</table>
<asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
<asp:Label ID="lblEsito" runat="server" />
<asp:ObjectDataSource ID="odsImpianti" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.SelettoriTableAdapter" SelectMethod="getSelImpianti" />
<asp:ObjectDataSource ID="odsMacchine" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.SelettoriTableAdapter" SelectMethod="getSelMacchine" FilterExpression="conditio = '{0}'">
    <FilterParameters><asp:ControlParameter Name="idxImpianto" ControlID="ddlImpianto" PropertyName="SelectedValue" Type="String" /></FilterParameters>
</asp:ObjectDataSource>
<asp:ObjectDataSource ID="odsTipo" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.SelettoriTableAdapter" SelectMethod="getSelTipoGuasto" />
<asp:ObjectDataSource ID="odsPriorita" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.AnagPrioritaTableAdapter" SelectMethod="GetData" />
<asp:ObjectDataSource ID="odsAmbito" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.AnagAmbitoGuastoTableAdapter" SelectMethod="GetData" />
