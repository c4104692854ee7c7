<%@ Control Language="C#" AutoEventWireup="true" Inherits="mod_dettMtzProg" %>
<%@ Register Src="~/mod_filtro.ascx" TagPrefix="uc" TagName="mod_filtro" %>
<fieldset>
    <legend><asp:Label ID="lblInsNewIntPro" runat="server" /></legend>
    <div><asp:Label ID="lblDescrMtzPro" runat="server" AssociatedControlID="txtDescrizione" />
        <asp:TextBox ID="txtDescrizione" runat="server" Columns="60" />
        <asp:RequiredFieldValidator ID="rfvDescrizione" runat="server" ControlToValidate="txtDescrizione" ValidationGroup="newMtzPro" CssClass="warning" /></div>
    <div><asp:Label ID="lblMacchineInteressate" runat="server" />
        <uc:mod_filtro ID="mod_filtroImpianto" runat="server" Oneh_selValore="eh_selectedImpianto" />
        <asp:Label ID="lblTxtCerca" runat="server" AssociatedControlID="txtCercaMacchine" />
        <asp:TextBox ID="txtCercaMacchine" runat="server" Text="*" AutoPostBack="true" OnTextChanged="txtCercaMacchine_TextChanged" /><br />
        <asp:ListBox ID="listMacchine" runat="server" SelectionMode="Multiple" Rows="8" DataSourceID="odsMacchine" DataTextField="label" DataValueField="value" /></div>
    <div><asp:Label ID="lblInizioMtzPro" runat="server" AssociatedControlID="txtDataInizio" />
        <asp:TextBox ID="txtDataInizio" runat="server" Columns="10" />
        <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtDataInizio" Format="dd/MM/yy" />
        <asp:RequiredFieldValidator ID="rfvData" runat="server" ControlToValidate="txtDataInizio" ValidationGroup="newMtzPro" CssClass="warning" /></div>
    <div><asp:Label ID="lblPrior" runat="server" AssociatedControlID="ddlPrior" />
        <asp:DropDownList ID="ddlPrior" runat="server" DataSourceID="odsPrior" DataTextField="descrizione" DataValueField="idxPriorita" OnDataBound="ddlPrior_DataBound" />
        <asp:CheckBox ID="chkImpFermo" runat="server" /></div>
    <div><asp:Label ID="lblTipoGuasto" runat="server" AssociatedControlID="ddlTipo" />
        <asp:DropDownList ID="ddlTipo" runat="server" DataSourceID="odsTipo" DataTextField="descrizione" DataValueField="idxTipo" /></div>
    <div><asp:Label ID="lblFreq" runat="server" AssociatedControlID="ddlFreq" />
        <asp:DropDownList ID="ddlFreq" runat="server" DataSourceID="odsFreq" DataTextField="descrizione" DataValueField="codFrequenza" />
        <asp:Label ID="lblCadenza" runat="server" AssociatedControlID="txtCadenza" />
        <asp:TextBox ID="txtCadenza" runat="server" Columns="4" />
        <asp:RequiredFieldValidator ID="rfvCad" runat="server" ControlToValidate="txtCadenza" ValidationGroup="newMtzPro" CssClass="warning" /></div>
    <asp:Button ID="btnCreaMtzPro" runat="server" OnClick="btnCreaMtzPro_Click" ValidationGroup="newMtzPro" />
    <asp:ValidationSummary ID="valSummary" runat="server" ValidationGroup="newMtzPro" CssClass="warning" />
</fieldset>
<asp:ObjectDataSource ID="odsImpianti" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.SelettoriTableAdapter" SelectMethod="getSelImpianti" />
<asp:ObjectDataSource ID="odsMacchine" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.SelettoriTableAdapter" SelectMethod="getSelMacchine" FilterExpression="(label LIKE '%{0}%')">
    <FilterParameters><asp:ControlParameter Name="cerca" ControlID="txtCercaMacchine" PropertyName="Text" ConvertEmptyStringToNull="false" /></FilterParameters>
</asp:ObjectDataSource>
<asp:ObjectDataSource ID="odsPrior" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.AnagPrioritaTableAdapter" SelectMethod="GetData" />
<asp:ObjectDataSource ID="odsTipo" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.AnagTipoGuastoTableAdapter" SelectMethod="GetData" />
<asp:ObjectDataSource ID="odsFreq" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.AnagFrequenzeTableAdapter" SelectMethod="GetData" />
