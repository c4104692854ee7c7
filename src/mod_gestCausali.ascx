<%@ Control Language="C#" AutoEventWireup="true" Inherits="mod_gestCausali" %>
<%@ Register Src="~/mod_filtro.ascx" TagPrefix="uc" TagName="mod_filtro" %>
<uc:mod_filtro ID="mod_filtroFam" runat="server" txtMostraSoloSelez="Causali di una famiglia di macchine" txtMostraTutti="Causali generali (famiglia 0)" />
<asp:ObjectDataSource ID="odsFam" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.SelettoriTableAdapter" SelectMethod="getSelFamMacchine" />
<asp:GridView ID="grView" runat="server" DataSourceID="ods" DataKeyNames="idxCausale" AutoGenerateColumns="false"
    AllowSorting="true" AllowPaging="true" PageSize="15" OnDataBound="grView_DataBound">
    <Columns>
        <asp:TemplateField>
            <ItemTemplate>
                <asp:LinkButton ID="btnEdit" runat="server" CommandName="Edit" Text="Edit" />
                <asp:LinkButton ID="btnDelete" runat="server" CommandName="Delete" Text="Delete" Visible='<%# isDeletable(Eval("idxCausale")) %>' />
            </ItemTemplate>
            <EditItemTemplate>
                <asp:LinkButton ID="btnUpdate" runat="server" CommandName="Update" Text="Update" />
                <asp:LinkButton ID="btnCancel" runat="server" CommandName="Cancel" Text="Cancel" />
            </EditItemTemplate>
        </asp:TemplateField>
        <asp:BoundField DataField="idxCausale" HeaderText="Codice" SortExpression="idxCausale" ReadOnly="true" />
        <asp:BoundField DataField="idxFamMacc" HeaderText="Famiglia" SortExpression="idxFamMacc" />
        <asp:BoundField DataField="descrizione" HeaderText="Descrizione" SortExpression="descrizione" />
        <asp:CheckBoxField DataField="attivo" HeaderText="Attivo" SortExpression="attivo" />
    </Columns>
</asp:GridView>
<asp:Label ID="lblNumRec" runat="server" />
<asp:Button ID="btnNewFromEmpty" runat="server" Text="Nuovo" OnClick="btnNewFromEmpty_Click" />
<asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" />
<asp:ObjectDataSource ID="ods" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.AnagCausaliTableAdapter"
    SelectMethod="getByFam" UpdateMethod="Update" DeleteMethod="Delete" OldValuesParameterFormatString="Original_{0}" OnDeleted="ods_Deleted">
    <SelectParameters><asp:ControlParameter Name="idxFamMacc" ControlID="mod_filtroFam" PropertyName="valoreInt" Type="Int32" /></SelectParameters>
</asp:ObjectDataSource>
