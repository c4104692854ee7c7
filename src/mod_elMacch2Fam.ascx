<%@ Control Language="C#" AutoEventWireup="true" Inherits="mod_elMacch2Fam" %>
<asp:Label ID="lblFamMacc" runat="server" Visible="false" />
<asp:Label ID="lblNumRec" runat="server" />
<asp:GridView ID="grView" runat="server" DataSourceID="ods" DataKeyNames="idxMacchina,idxFamMacc" AutoGenerateColumns="false" AllowSorting="true"
    OnDataBound="grView_DataBound">
    <Columns>
        <asp:TemplateField>
            <ItemTemplate>
                <asp:LinkButton ID="btnDel" runat="server" CommandName="Delete" Text="Rimuovi" CausesValidation="false" Visible='<%# isWritable() %>' />
            </ItemTemplate>
        </asp:TemplateField>
        <asp:BoundField DataField="codMacchina" HeaderText="codMacchina" SortExpression="codMacchina" />
        <asp:BoundField DataField="nomeMacchina" HeaderText="nomeMacchina" SortExpression="nomeMacchina" />
    </Columns>
</asp:GridView>
<asp:ObjectDataSource ID="ods" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.Macc2FamTableAdapter"
    SelectMethod="getByFam" DeleteMethod="Delete" OldValuesParameterFormatString="Original_{0}" OnDeleted="ods_Deleted">
    <SelectParameters>
        <asp:ControlParameter Name="idxFamMacc" ControlID="lblFamMacc" PropertyName="Text" Type="Int32" DefaultValue="-1" />
    </SelectParameters>
</asp:ObjectDataSource>
