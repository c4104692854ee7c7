<%@ Control Language="C#" AutoEventWireup="true" Inherits="GIM_site.WebUserControls.mod_tipoRisorsa" %>
<asp:GridView ID="grView" runat="server" DataSourceID="ods" DataKeyNames="idxTipoRisorsa" AutoGenerateColumns="false"
    AllowSorting="true" AllowPaging="true" PageSize="15" OnDataBound="grView_DataBound" OnRowEditing="grView_RowEditing">
    <SelectedRowStyle CssClass="tab_attiva" />
    <Columns>
        <asp:CommandField ShowEditButton="true" />
        <asp:BoundField DataField="codTipoRisorsa" HeaderText="codTipoRisorsa" SortExpression="codTipoRisorsa" />
        <asp:BoundField DataField="um" HeaderText="um" SortExpression="um" />
        <asp:BoundField DataField="descrizione" HeaderText="descrizione" SortExpression="descrizione" />
        <asp:BoundField DataField="valuta" HeaderText="valuta" SortExpression="valuta" />
    </Columns>
</asp:GridView>
<asp:Label ID="lblNumRec" runat="server" />
<asp:Button ID="btnNewFromEmpty" runat="server" Text="Nuovo" OnClick="btnNewFromEmpty_Click" />
<asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" />
<asp:ObjectDataSource ID="ods" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.AnagTipoRisorsaTableAdapter"
    SelectMethod="GetData" UpdateMethod="Update" OldValuesParameterFormatString="Original_{0}" />
