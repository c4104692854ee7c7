<%@ Control Language="C#" AutoEventWireup="true" Inherits="mod_aperturaImpianti" %>
<asp:GridView ID="grView" runat="server" DataSourceID="ods" AutoGenerateColumns="false" AllowSorting="true" AllowPaging="true" PageSize="15"
    OnDataBound="grView_DataBound">
    <Columns>
        <asp:BoundField DataField="codImpianto" HeaderText="codImpianto" SortExpression="codImpianto" />
        <asp:BoundField DataField="descrImpianto" HeaderText="descrImpianto" SortExpression="descrImpianto" />
        <asp:BoundField DataField="giorno" HeaderText="giorno" SortExpression="giorno" />
        <asp:BoundField DataField="oraInizio" HeaderText="oraInizio" SortExpression="oraInizio" />
        <asp:BoundField DataField="oraFine" HeaderText="oraFine" SortExpression="oraFine" />
    </Columns>
</asp:GridView>
<asp:ObjectDataSource ID="ods" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.AperturaImpiantiTableAdapter" SelectMethod="GetData" />
