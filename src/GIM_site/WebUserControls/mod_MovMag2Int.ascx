<%@ Control Language="C#" AutoEventWireup="true" Inherits="GIM_site.WebUserControls.mod_MovMag2Int" %>
<asp:GridView ID="grView" runat="server" DataSourceID="ods" DataKeyNames="idxMovMag" AutoGenerateColumns="false"
    AllowSorting="true" AllowPaging="true" PageSize="15" OnDataBound="grView_DataBound" OnRowEditing="grView_RowEditing">
    <SelectedRowStyle CssClass="tab_attiva" />
    <Columns>
        <asp:CommandField ShowEditButton="true" ShowDeleteButton="true" />
        <asp:BoundField DataField="codItem" HeaderText="codItem" SortExpression="codItem" ReadOnly="true" />
        <asp:BoundField DataField="descrItem" HeaderText="descrItem" SortExpression="descrItem" ReadOnly="true" />
        <asp:BoundField DataField="um" HeaderText="um" ReadOnly="true" />
        <asp:BoundField DataField="qty" HeaderText="qty" SortExpression="qty" />
        <asp:BoundField DataField="dataMov" HeaderText="dataMov" SortExpression="dataMov" ReadOnly="true" DataFormatString="{0:dd/MM/yy HH:mm}" />
    </Columns>
</asp:GridView>
<asp:Label ID="lblNumRec" runat="server" />
<asp:ObjectDataSource ID="ods" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.MovMagTableAdapter"
    SelectMethod="getByNumIntMtz" UpdateMethod="Update" DeleteMethod="Delete" OldValuesParameterFormatString="Original_{0}">
    <SelectParameters><asp:SessionParameter Name="numIntMtz" SessionField="numIntMtz_sel" Type="Int32" DefaultValue="0" /></SelectParameters>
</asp:ObjectDataSource>
