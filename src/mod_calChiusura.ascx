<%@ Control Language="C#" AutoEventWireup="true" Inherits="mod_calChiusura" %>
<div>
    <asp:LinkButton ID="btnNewFromEmpty" runat="server" Text="Nuovo" OnClick="btnNewFromEmpty_Click" CausesValidation="false" />
    <asp:Button ID="btnShowInsPeriodo" runat="server" OnClick="btnShowInsPeriodo_Click" />
    <asp:Label ID="lblNumRec" runat="server" />
    <asp:Label ID="lblWarning" runat="server" CssClass="warning" Visible="false" />
</div>
<asp:Panel ID="pnlInsPeriodo" runat="server" Visible="false">
    <asp:Label ID="lblDataFrom" runat="server" AssociatedControlID="txtDataFrom" /> <asp:TextBox ID="txtDataFrom" runat="server" Columns="10" />
    <ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="txtDataFrom" />
    <asp:Label ID="lblDataTo" runat="server" AssociatedControlID="txtDataTo" /> <asp:TextBox ID="txtDataTo" runat="server" Columns="10" />
    <ajaxToolkit:CalendarExtender ID="CalendarExtender3" runat="server" TargetControlID="txtDataTo" />
    <asp:Label ID="lblDescrizione" runat="server" AssociatedControlID="txtDescrizione" /> <asp:TextBox ID="txtDescrizione" runat="server" />
    <asp:Button ID="btnInsPeriodo" runat="server" OnClick="btnInsPeriodo_Click" />
</asp:Panel>
<asp:GridView ID="grView" runat="server" DataSourceID="ods" DataKeyNames="data" AutoGenerateColumns="false" AllowSorting="true" AllowPaging="true"
    OnDataBound="grView_DataBound">
    <Columns>
        <asp:CommandField ShowDeleteButton="true" DeleteText="Elimina" />
        <asp:BoundField DataField="data" HeaderText="data" SortExpression="data" DataFormatString="{0:d}" />
        <asp:BoundField DataField="descrizione" HeaderText="descrizione" SortExpression="descrizione" />
    </Columns>
</asp:GridView>
<asp:ObjectDataSource ID="ods" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.CalFFTableAdapter"
    SelectMethod="GetData" DeleteMethod="Delete" OldValuesParameterFormatString="Original_{0}" />
