<%@ Control Language="C#" AutoEventWireup="true" Inherits="mod_vocabolario" %>
<asp:TextBox ID="txtNewLemma" runat="server" /> <asp:Button ID="btnNewLemma" runat="server" OnClick="btnNewLemma_Click" CausesValidation="false" />
<asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
<asp:Label ID="lblNumRec" runat="server" />
<asp:GridView ID="grView" runat="server" DataSourceID="ods" DataKeyNames="lingua,lemma" AutoGenerateColumns="false" AllowPaging="true" PageSize="15" AllowSorting="true"
    OnDataBound="grView_DataBound" OnSelectedIndexChanged="grView_SelectedIndexChanged" OnRowEditing="grView_RowEditing">
    <Columns>
        <asp:CommandField ShowSelectButton="true" ShowEditButton="true" />
        <asp:BoundField DataField="lemma" HeaderText="lemma" SortExpression="lemma" ReadOnly="true" />
        <asp:BoundField DataField="traduzione" HeaderText="traduzione" SortExpression="traduzione" />
    </Columns>
</asp:GridView>
<asp:ObjectDataSource ID="ods" runat="server" TypeName="SteamWare.DataLayer_GimDataTableAdapters.VOCABOLARIOTableAdapter" SelectMethod="getByRicerca" UpdateMethod="Update"
    OldValuesParameterFormatString="Original_{0}" OnUpdated="ods_Updated" OnInserted="ods_Inserted">
    <SelectParameters><asp:SessionParameter Name="valoreCercato" SessionField="valoreCercato" Type="String" /></SelectParameters>
</asp:ObjectDataSource>
