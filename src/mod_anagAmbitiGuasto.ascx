<%@ Control Language="C#" AutoEventWireup="true" Inherits="mod_anagAmbitiGuasto" %>
<asp:GridView ID="grView" runat="server" DataSourceID="ods" DataKeyNames="idxAmbito" AutoGenerateColumns="false"
    AllowSorting="true" AllowPaging="true" PageSize="15" OnDataBound="grView_DataBound" OnRowEditing="grView_RowEditing">
    <SelectedRowStyle CssClass="tab_attiva" />
    <Columns>
        <asp:CommandField ShowEditButton="true" />
        <asp:BoundField DataField="idxAmbito" HeaderText="Codice" SortExpression="idxAmbito" ReadOnly="true" />
        <asp:BoundField DataField="descrizione" HeaderText="Descrizione" SortExpression="descrizione" />
    </Columns>
</asp:GridView>
<asp:Label ID="lblNumRec" runat="server" />
<asp:Button ID="btnNewFromEmpty" runat="server" Text="Nuovo" OnClick="btnNewFromEmpty_Click" />
<asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" />
<asp:ObjectDataSource ID="ods" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.AnagAmbitoGuastoTableAdapter"
    SelectMethod="GetData" UpdateMethod="Update" OldValuesParameterFormatString="Original_{0}" />
