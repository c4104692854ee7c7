<%@ Control Language="C#" AutoEventWireup="true" Inherits="GIM_site.WebUserControls.mod_anagTags" %>
<asp:GridView ID="grView" runat="server" DataSourceID="ods" DataKeyNames="tagCode" AutoGenerateColumns="false"
    AllowSorting="true" AllowPaging="true" PageSize="15" OnDataBound="grView_DataBound" OnRowEditing="grView_RowEditing">
    <SelectedRowStyle CssClass="tab_attiva" />
    <Columns>
        <asp:CommandField ShowEditButton="true" />
        <%-- key bound as "TagCode": Mono drops the DataKeyNames fields from the new values --%>
        <asp:TemplateField HeaderText="tagCode" SortExpression="tagCode">
            <ItemTemplate><%# Eval("tagCode") %></ItemTemplate>
            <EditItemTemplate><asp:TextBox ID="txtCode" runat="server" Text='<%# Bind("TagCode") %>' /></EditItemTemplate>
        </asp:TemplateField>
        <asp:BoundField DataField="tagClass" HeaderText="tagClass" SortExpression="tagClass" />
        <asp:TemplateField HeaderText="descrizione" SortExpression="descrizione">
            <ItemTemplate><%# Eval("descrizione") %></ItemTemplate>
            <EditItemTemplate>
                <asp:TextBox ID="txtDescr" runat="server" Text='<%# Bind("descrizione") %>' />
                <asp:HiddenField ID="hfOrig" runat="server" Value='<%# Bind("tagCodeOrig") %>' />
            </EditItemTemplate>
        </asp:TemplateField>
    </Columns>
</asp:GridView>
<asp:Label ID="lblNumRec" runat="server" />
<asp:ObjectDataSource ID="ods" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.AnagTagsTableAdapter"
    SelectMethod="GetData" UpdateMethod="Update" OldValuesParameterFormatString="Original_{0}" />
