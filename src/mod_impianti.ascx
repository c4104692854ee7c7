<%@ Control Language="C#" AutoEventWireup="true" Inherits="mod_impianti" %>
<div>
    <% if (isWritable()) { %>
    <asp:LinkButton ID="btnNew" runat="server" Text="Nuovo" OnClick="btnNew_Click" CausesValidation="false" />
    | <asp:LinkButton ID="btnNewFromEmpty" runat="server" Text="Nuovo vuoto" OnClick="btnNewFromEmpty_Click" CausesValidation="false" />
    | <% } %>
    <asp:LinkButton ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
    <asp:Label ID="lblNumRec" runat="server" />
    <asp:Label ID="lblWarning" runat="server" CssClass="warning" Visible="false" />
</div>
<asp:GridView ID="grView" runat="server" DataSourceID="ods" DataKeyNames="idxImpianto" AutoGenerateColumns="false"
    AllowSorting="true" AllowPaging="true" ShowFooter="true" OnDataBound="grView_DataBound" OnRowDataBound="grView_RowDataBound"
    OnSelectedIndexChanged="grView_SelectedIndexChanged" OnRowUpdating="grView_RowUpdating">
    <Columns>
        <asp:TemplateField>
            <ItemTemplate>
                <asp:LinkButton ID="btnSel" runat="server" CommandName="Select" Text="Seleziona" CausesValidation="false" />
                <asp:LinkButton ID="btnEdit" runat="server" CommandName="Edit" Text="Modifica" CausesValidation="false" Visible='<%# isEditable(Eval("idxImpianto")) %>' />
                <asp:LinkButton ID="btnDel" runat="server" CommandName="Delete" Text="Elimina" CausesValidation="false" Visible='<%# isDeletable(Eval("idxImpianto")) %>' />
            </ItemTemplate>
            <EditItemTemplate>
                <asp:LinkButton ID="btnUpd" runat="server" CommandName="Update" Text="Salva" CausesValidation="false" />
                <asp:LinkButton ID="btnCanc" runat="server" CommandName="Cancel" Text="Annulla" CausesValidation="false" />
                <asp:ImageButton ID="imgClona" runat="server" CommandName="Update" ImageUrl="~/images/clona.png" AlternateText="Clona" OnClick="imgClona_Click" CausesValidation="false" />
            </EditItemTemplate>
            <FooterTemplate>
                <asp:LinkButton ID="lblIns" runat="server" Text="Inserisci" OnClick="lblIns_click" CausesValidation="false" Visible='<%# isWritable() %>' />
                <asp:LinkButton ID="lblCanc" runat="server" Text="Annulla" OnClick="lblCanc_click" CausesValidation="false" />
            </FooterTemplate>
        </asp:TemplateField>
        <asp:BoundField DataField="idxImpianto" HeaderText="idxImpianto" SortExpression="idxImpianto" ReadOnly="true" />
        <asp:TemplateField HeaderText="codImpianto" SortExpression="codImpianto">
            <ItemTemplate><%# Eval("codImpianto") %></ItemTemplate>
            <EditItemTemplate><asp:TextBox ID="txtcodImpianto" runat="server" Text='<%# Bind("codImpianto") %>' /></EditItemTemplate>
            <FooterTemplate><asp:TextBox ID="txtcodImpianto" runat="server" /></FooterTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="descrizione" SortExpression="descrizione">
            <ItemTemplate><%# Eval("descrizione") %></ItemTemplate>
            <EditItemTemplate><asp:TextBox ID="txtdescrizione" runat="server" Text='<%# Bind("descrizione") %>' /></EditItemTemplate>
            <FooterTemplate><asp:TextBox ID="txtdescrizione" runat="server" /></FooterTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="tipoImpianto" SortExpression="tipoImpianto">
            <ItemTemplate><%# Eval("tipoImpianto") %></ItemTemplate>
            <EditItemTemplate><asp:TextBox ID="txttipoImpianto" runat="server" Text='<%# Bind("tipoImpianto") %>' /></EditItemTemplate>
            <FooterTemplate><asp:TextBox ID="txttipoImpianto" runat="server" /></FooterTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="dataInizio" SortExpression="dataInizio">
            <ItemTemplate><%# Eval("dataInizio", "{0:d}") %></ItemTemplate>
            <EditItemTemplate><asp:TextBox ID="cal_dataInizio" runat="server" Text='<%# Bind("dataInizio", "{0:d}") %>' /></EditItemTemplate>
            <FooterTemplate><asp:TextBox ID="cal_dataInizio" runat="server" />
                <ajaxToolkit:CalendarExtender ID="ceInizio" runat="server" TargetControlID="cal_dataInizio" /></FooterTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="dataFine" SortExpression="dataFine">
            <ItemTemplate><%# Eval("dataFine", "{0:d}") %></ItemTemplate>
            <EditItemTemplate><asp:TextBox ID="cal_dataFine" runat="server" Text='<%# Bind("dataFine", "{0:d}") %>' /></EditItemTemplate>
            <FooterTemplate><asp:TextBox ID="cal_dataFine" runat="server" />
                <ajaxToolkit:CalendarExtender ID="ceFine" runat="server" TargetControlID="cal_dataFine" /></FooterTemplate>
        </asp:TemplateField>
    </Columns>
</asp:GridView>
<asp:ObjectDataSource ID="ods" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.AnagImpiantiTableAdapter"
    SelectMethod="GetData" UpdateMethod="Update" DeleteMethod="Delete" InsertMethod="Insert" OldValuesParameterFormatString="Original_{0}"
    OnDeleting="validaDelete" OnInserting="recuperaFooter" OnUpdated="ods_Updated">
    <InsertParameters><asp:Parameter Name="codImpianto" /><asp:Parameter Name="descrizione" /><asp:Parameter Name="tipoImpianto" /><asp:Parameter Name="dataInizio" /><asp:Parameter Name="dataFine" /></InsertParameters>
</asp:ObjectDataSource>
