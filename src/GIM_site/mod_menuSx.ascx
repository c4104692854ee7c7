<%@ Control Language="C#" AutoEventWireup="true" Inherits="mod_menuSx" %>
<asp:Panel ID="pnlTree" runat="server">
    <asp:XmlDataSource ID="XmlDataSource1" runat="server" EnableCaching="false" />
    <asp:TreeView ID="tvMenuSx" runat="server" DataSourceID="XmlDataSource1" ExpandDepth="1">
        <DataBindings>
            <asp:TreeNodeBinding DataMember="menu" TextField="text" NavigateUrlField="url" ToolTipField="tooltip" />
        </DataBindings>
    </asp:TreeView>
</asp:Panel>
