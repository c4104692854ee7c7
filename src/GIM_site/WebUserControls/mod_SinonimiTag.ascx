<%@ Control Language="C#" AutoEventWireup="true" Inherits="GIM_site.WebUserControls.mod_SinonimiTag" %>
<asp:GridView ID="grView" runat="server" DataSourceID="ods" DataKeyNames="tagCode" AutoGenerateColumns="false"
    AllowSorting="true" AllowPaging="true" PageSize="15" OnDataBound="grView_DataBound" OnRowEditing="grView_RowEditing">
    <SelectedRowStyle CssClass="tab_attiva" />
    <Columns>
        <asp:TemplateField>
            <ItemTemplate>
                <asp:LinkButton ID="lbtEdit" runat="server" CommandName="Edit" Text="Edit" />
                <asp:LinkButton ID="lbtDelete" runat="server" CommandName="Delete" Text="Delete" Visible='<%# !hasChild(Eval("tagCode")) %>' />
            </ItemTemplate>
            <EditItemTemplate>
                <asp:LinkButton ID="lbtUpdate" runat="server" CommandName="Update" Text="Update" />
                <asp:LinkButton ID="lbtCancel" runat="server" CommandName="Cancel" Text="Cancel" />
            </EditItemTemplate>
        </asp:TemplateField>
        <%-- key bound as "TagCode": Mono drops the DataKeyNames fields from the new values --%>
        <asp:TemplateField HeaderText="tagCode" SortExpression="tagCode">
            <ItemTemplate><%# Eval("tagCode") %></ItemTemplate>
            <EditItemTemplate><asp:TextBox ID="txtCode" runat="server" Text='<%# Bind("TagCode") %>' /></EditItemTemplate>
        </asp:TemplateField>
        <asp:BoundField DataField="tagClass" HeaderText="tagClass" SortExpression="tagClass" />
        <asp:BoundField DataField="descrizione" HeaderText="descrizione" SortExpression="descrizione" />
        <asp:BoundField DataField="tagCodeOrig" HeaderText="tagCodeOrig" SortExpression="tagCodeOrig" />
        <asp:TemplateField HeaderText="checkTag">
            <ItemTemplate><asp:CheckBox ID="chkOrig" runat="server" Enabled="false" Checked='<%# checkTag(Eval("tagCodeOrig")) %>' /></ItemTemplate>
        </asp:TemplateField>
    </Columns>
</asp:GridView>
<asp:Label ID="lblNumRec" runat="server" />
<asp:Button ID="btnNewFromEmpty" runat="server" Text="Nuovo" OnClick="btnNewFromEmpty_Click" />
<asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" />
<asp:ObjectDataSource ID="ods" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.AnagTagsTableAdapter"
    SelectMethod="GetData" UpdateMethod="Update" DeleteMethod="Delete" OldValuesParameterFormatString="Original_{0}" />
