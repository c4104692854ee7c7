<%@ Control Language="C#" AutoEventWireup="true" Inherits="mod_anagOpMtz" %>
<%-- Bind("Matricola"): Mono toglie dai valori nuovi i campi di DataKeyNames, il nome in maiuscolo fa passare la nuova matricola --%>
<asp:GridView ID="grView" runat="server" DataSourceID="ods" DataKeyNames="matricola" AutoGenerateColumns="false"
    AllowSorting="true" AllowPaging="true" PageSize="15" OnDataBound="grView_DataBound" OnRowEditing="grView_RowEditing">
    <SelectedRowStyle CssClass="tab_attiva" />
    <Columns>
        <asp:TemplateField>
            <ItemTemplate><asp:LinkButton ID="btnEdit" runat="server" CommandName="Edit" Text="Edit" Visible='<%# isEditable(Eval("matricola")) %>' /></ItemTemplate>
            <EditItemTemplate>
                <asp:LinkButton ID="btnUpdate" runat="server" CommandName="Update" Text="Update" />
                <asp:LinkButton ID="btnCancel" runat="server" CommandName="Cancel" Text="Cancel" />
            </EditItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="Matricola" SortExpression="matricola">
            <ItemTemplate><%# Eval("matricola") %></ItemTemplate>
            <EditItemTemplate><asp:TextBox ID="txtMatricola" runat="server" Text='<%# Bind("Matricola") %>' /></EditItemTemplate>
        </asp:TemplateField>
        <asp:BoundField DataField="cognome" HeaderText="Cognome" SortExpression="cognome" />
        <asp:BoundField DataField="nome" HeaderText="Nome" SortExpression="nome" />
    </Columns>
</asp:GridView>
<asp:Label ID="lblNumRec" runat="server" />
<asp:Button ID="btnNewFromEmpty" runat="server" Text="Nuovo" OnClick="btnNewFromEmpty_Click" />
<asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" />
<asp:ObjectDataSource ID="ods" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.AnagrOperMtzTableAdapter"
    SelectMethod="GetData" UpdateMethod="Update" OldValuesParameterFormatString="Original_{0}" />
