<%@ Control Language="C#" AutoEventWireup="true" Inherits="mod_elFamMacch" %>
<div>
    <asp:LinkButton ID="btnNewFromEmpty" runat="server" Text="Nuovo" OnClick="btnNewFromEmpty_Click" CausesValidation="false" />
    | <asp:LinkButton ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
    <asp:Label ID="lblNumRec" runat="server" />
</div>
<asp:GridView ID="grView" runat="server" DataSourceID="ods" DataKeyNames="idxFamMacc" AutoGenerateColumns="false" AllowSorting="true" AllowPaging="true"
    OnDataBound="grView_DataBound" OnRowEditing="grView_RowEditing" OnSelectedIndexChanged="grView_SelectedIndexChanged">
    <Columns>
        <asp:TemplateField>
            <ItemTemplate>
                <asp:LinkButton ID="btnSel" runat="server" CommandName="Select" Text="Seleziona" CausesValidation="false" />
                <asp:LinkButton ID="btnEdit" runat="server" CommandName="Edit" Text="Modifica" CausesValidation="false" Visible='<%# isWritable() %>' />
                <asp:LinkButton ID="btnDel" runat="server" CommandName="Delete" Text="Elimina" CausesValidation="false" Visible='<%# isDeletable(Eval("idxFamMacc")) %>' />
            </ItemTemplate>
            <EditItemTemplate>
                <asp:LinkButton ID="btnUpd" runat="server" CommandName="Update" Text="Salva" CausesValidation="false" />
                <asp:LinkButton ID="btnCanc" runat="server" CommandName="Cancel" Text="Annulla" CausesValidation="false" />
            </EditItemTemplate>
        </asp:TemplateField>
        <asp:BoundField DataField="idxFamMacc" HeaderText="idxFamMacc" SortExpression="idxFamMacc" ReadOnly="true" />
        <asp:BoundField DataField="descrizione" HeaderText="descrizione" SortExpression="descrizione" />
    </Columns>
</asp:GridView>
<asp:ObjectDataSource ID="ods" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.AnagFamMacchineTableAdapter"
    SelectMethod="GetData" UpdateMethod="Update" DeleteMethod="Delete" OldValuesParameterFormatString="Original_{0}" OnUpdated="ods_Updated" />
