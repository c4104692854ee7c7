<%@ Control Language="C#" AutoEventWireup="true" Inherits="mod_lemmiVocab" %>
<asp:Label ID="lblNumRec" runat="server" />
<asp:GridView ID="grView" runat="server" DataSourceID="ods" DataKeyNames="lemma,lingua" AutoGenerateColumns="false"
    OnDataBound="grView_DataBound" OnRowEditing="grView_RowEditing" OnRowUpdated="grView_RowUpdated">
    <Columns>
        <asp:CommandField ShowEditButton="true" />
        <asp:BoundField DataField="lingua" HeaderText="lingua" ReadOnly="true" />
        <asp:BoundField DataField="traduzione" HeaderText="traduzione" />
    </Columns>
</asp:GridView>
<asp:ObjectDataSource ID="ods" runat="server" TypeName="SteamWare.DataLayer_GimDataTableAdapters.VOCABOLARIOTableAdapter" SelectMethod="getByLemma" UpdateMethod="Update"
    OldValuesParameterFormatString="Original_{0}">
    <SelectParameters><asp:SessionParameter Name="lemma" SessionField="lemma_sel" Type="String" /></SelectParameters>
</asp:ObjectDataSource>
