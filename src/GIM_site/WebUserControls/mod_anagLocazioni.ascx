<%@ Control Language="C#" AutoEventWireup="true" Inherits="GIM_site.WebUserControls.mod_anagLocazioni" %>
<asp:GridView ID="grView" runat="server" DataSourceID="ods" DataKeyNames="idxLocazione" AutoGenerateColumns="false"
    AllowSorting="true" AllowPaging="true" PageSize="15" OnDataBound="grView_DataBound" OnRowEditing="grView_RowEditing">
    <SelectedRowStyle CssClass="tab_attiva" />
    <Columns>
        <asp:CommandField ShowEditButton="true" />
        <asp:BoundField DataField="codLocazione" HeaderText="codLocazione" SortExpression="codLocazione" />
        <asp:BoundField DataField="descrizione" HeaderText="descrizione" SortExpression="descrizione" />
    </Columns>
</asp:GridView>
<asp:Label ID="lblNumRec" runat="server" />
<asp:ObjectDataSource ID="ods" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.AnagLocazioniTableAdapter"
    SelectMethod="GetData" UpdateMethod="Update" OldValuesParameterFormatString="Original_{0}" />
