<%@ Control Language="C#" AutoEventWireup="true" Inherits="mod_gestUtentiGIM" %>
<asp:Label ID="lblWarning" runat="server" CssClass="warning" Visible="false" />
<h3><asp:Label ID="lblUsers" runat="server" /></h3>
<asp:GridView ID="grViewUsers" runat="server" DataSourceID="odsUsers" DataKeyNames="USER_NAME" AutoGenerateColumns="false" AllowSorting="true" OnDataBound="grViewUsers_DataBound">
    <Columns>
        <asp:CommandField ShowSelectButton="true" />
        <asp:BoundField DataField="USER_NAME" HeaderText="USER_NAME" SortExpression="USER_NAME" />
        <asp:BoundField DataField="COGNOME" HeaderText="COGNOME" SortExpression="COGNOME" />
        <asp:BoundField DataField="NOME" HeaderText="NOME" SortExpression="NOME" />
    </Columns>
</asp:GridView>
<asp:Button ID="btnPromuovi" runat="server" OnClick="btnPromuovi_Click" />
<asp:Button ID="btnResetU" runat="server" Text="Reset" OnClick="btnResetU_Click" />
<h3><asp:Label ID="lblSuperusers" runat="server" /></h3>
<asp:GridView ID="grViewSuperusers" runat="server" DataSourceID="odsSuperusers" DataKeyNames="USER_NAME" AutoGenerateColumns="false" AllowSorting="true" OnDataBound="grViewSuperusers_DataBound">
    <Columns>
        <asp:CommandField ShowSelectButton="true" />
        <asp:BoundField DataField="USER_NAME" HeaderText="USER_NAME" SortExpression="USER_NAME" />
        <asp:BoundField DataField="COGNOME" HeaderText="COGNOME" SortExpression="COGNOME" />
        <asp:BoundField DataField="NOME" HeaderText="NOME" SortExpression="NOME" />
    </Columns>
</asp:GridView>
<asp:Button ID="btnDeclassa" runat="server" OnClick="btnDeclassa_Click" />
<asp:Button ID="btnResetSU" runat="server" Text="Reset" OnClick="btnResetSU_Click" />
<asp:ObjectDataSource ID="odsUsers" runat="server" TypeName="SteamWare.DataLayer_GimDataTableAdapters.UTENTETableAdapter" SelectMethod="getUtentiStd" />
<asp:ObjectDataSource ID="odsSuperusers" runat="server" TypeName="SteamWare.DataLayer_GimDataTableAdapters.UTENTETableAdapter" SelectMethod="getSuperUtenti" />
