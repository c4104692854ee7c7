<%@ Control Language="C#" AutoEventWireup="true" Inherits="mod_priorita" %>
<%-- Bind("IdxPriorita"): Mono toglie dai valori nuovi i campi di DataKeyNames, Update vuole anche idxPriorita --%>
<asp:GridView ID="grView" runat="server" DataSourceID="ods" DataKeyNames="idxPriorita" AutoGenerateColumns="false"
    AllowSorting="true" AllowPaging="true" PageSize="15" OnDataBound="grView_DataBound" OnRowEditing="grView_RowEditing">
    <SelectedRowStyle CssClass="tab_attiva" />
    <Columns>
        <asp:CommandField ShowEditButton="true" />
        <asp:TemplateField HeaderText="Priorita" SortExpression="idxPriorita">
            <ItemTemplate><%# Eval("idxPriorita") %></ItemTemplate>
            <EditItemTemplate><asp:Label ID="lblIdx" runat="server" Text='<%# Bind("IdxPriorita") %>' /></EditItemTemplate>
        </asp:TemplateField>
        <asp:BoundField DataField="descrizione" HeaderText="Descrizione" SortExpression="descrizione" />
        <asp:TemplateField HeaderText="Stile" SortExpression="stile">
            <ItemTemplate><asp:Label ID="lblStile" runat="server" CssClass='<%# Eval("stile") %>' Text='<%# Eval("stile") %>' /></ItemTemplate>
            <EditItemTemplate><asp:TextBox ID="txtStile" runat="server" Text='<%# Bind("stile") %>' /></EditItemTemplate>
        </asp:TemplateField>
    </Columns>
</asp:GridView>
<asp:Label ID="lblNumRec" runat="server" />
<asp:Button ID="btnNewFromEmpty" runat="server" Text="Nuovo" OnClick="btnNewFromEmpty_Click" />
<asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" />
<asp:ObjectDataSource ID="ods" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.AnagPrioritaTableAdapter"
    SelectMethod="GetData" UpdateMethod="Update" OldValuesParameterFormatString="Original_{0}" />
