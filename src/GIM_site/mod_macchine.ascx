<%@ Control Language="C#" AutoEventWireup="true" Inherits="mod_macchine" %>
<%@ Register Src="~/mod_filtro.ascx" TagPrefix="uc" TagName="mod_filtro" %>
<div>
    <uc:mod_filtro ID="mod_filtroImpianti" runat="server" txtMostraSoloSelez="Filtra per impianto" txtMostraTutti="Filtra per impianto" />
    <asp:Label ID="lblImpianto" runat="server" Text="1" CssClass="hidden" />
    <% if (mostraColonna) { %>
    <% if (isWritable()) { %>
    <asp:LinkButton ID="btnNew" runat="server" Text="Nuovo" OnClick="btnNew_Click" CausesValidation="false" />
    | <asp:LinkButton ID="btnNewFromEmpty" runat="server" Text="Nuovo vuoto" OnClick="btnNewFromEmpty_Click" CausesValidation="false" />
    | <% } %>
    <asp:LinkButton ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
    <% } else { %>
    <asp:LinkButton ID="btnResetShort" runat="server" Text="Reset" OnClick="btnResetShort_Click" CausesValidation="false" />
    <% } %>
    <asp:Label ID="lblNumRec" runat="server" />
    <asp:Label ID="lblWarning" runat="server" CssClass="warning" Visible="false" />
</div>
<asp:GridView ID="grView" runat="server" DataSourceID="ods" DataKeyNames="idxMacchina" AutoGenerateColumns="false"
    AllowSorting="true" AllowPaging="true" ShowFooter="true" OnDataBound="grView_DataBound" OnRowDataBound="grView_RowDataBound"
    OnSelectedIndexChanged="grView_SelectedIndexChanged" OnRowUpdating="grView_RowUpdating" OnPageIndexChanged="grView_PageIndexChanged"
    OnSorted="grView_Sorted" OnRowEditing="grView_RowEditing" OnRowCancelingEdit="grView_RowCancelingEdit">
    <SelectedRowStyle CssClass="selected" />
    <Columns>
        <asp:TemplateField>
            <ItemTemplate>
                <asp:LinkButton ID="btnEdit" runat="server" CommandName="Edit" Text="Modifica" CausesValidation="false" Visible='<%# isWritable() %>' />
                <asp:LinkButton ID="btnDel" runat="server" CommandName="Delete" Text="Elimina" CausesValidation="false" Visible='<%# isDelEnabled(true, Eval("idxMacchina")) %>' />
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
        <asp:TemplateField HeaderText="codImpianto" SortExpression="codImpianto">
            <ItemTemplate><%# Eval("codImpianto") %></ItemTemplate>
            <EditItemTemplate><asp:DropDownList ID="dlidxImpianto" runat="server" DataSourceID="odsImpianti" DataTextField="label" DataValueField="value" SelectedValue='<%# Bind("idxImpianto") %>' /></EditItemTemplate>
            <FooterTemplate><asp:DropDownList ID="dlidxImpianto" runat="server" DataSourceID="odsImpianti" DataTextField="label" DataValueField="value" /></FooterTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="codMacchina" SortExpression="codMacchina">
            <ItemTemplate><%# Eval("codMacchina") %></ItemTemplate>
            <EditItemTemplate><asp:TextBox ID="txtcodMacchina" runat="server" Text='<%# Bind("codMacchina") %>' /></EditItemTemplate>
            <FooterTemplate><asp:TextBox ID="txtcodMacchina" runat="server" /></FooterTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="nomeMacchina" SortExpression="nomeMacchina">
            <ItemTemplate><%# Eval("nomeMacchina") %></ItemTemplate>
            <EditItemTemplate><asp:TextBox ID="txtnomeMacchina" runat="server" Text='<%# Bind("nomeMacchina") %>' /></EditItemTemplate>
            <FooterTemplate><asp:TextBox ID="txtnomeMacchina" runat="server" /></FooterTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="modello" SortExpression="modello">
            <ItemTemplate><%# Eval("modello") %></ItemTemplate>
            <EditItemTemplate><asp:TextBox ID="txtmodello" runat="server" Text='<%# Bind("modello") %>' /></EditItemTemplate>
            <FooterTemplate><asp:TextBox ID="txtmodello" runat="server" /></FooterTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="matricola" SortExpression="matricola">
            <ItemTemplate><%# Eval("matricola") %></ItemTemplate>
            <EditItemTemplate><asp:TextBox ID="txtmatricola" runat="server" Text='<%# Bind("matricola") %>' /></EditItemTemplate>
            <FooterTemplate><asp:TextBox ID="txtmatricola" runat="server" /></FooterTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="anno" SortExpression="anno">
            <ItemTemplate><%# Eval("anno") %></ItemTemplate>
            <EditItemTemplate><asp:TextBox ID="txtanno" runat="server" Text='<%# Bind("anno") %>' Columns="4" /></EditItemTemplate>
            <FooterTemplate><asp:TextBox ID="txtanno" runat="server" Text="0" Columns="4" /></FooterTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="descrLocazione" SortExpression="descrLocazione">
            <ItemTemplate><%# Eval("descrLocazione") %></ItemTemplate>
            <EditItemTemplate><asp:DropDownList ID="dlidxLocazione" runat="server" DataSourceID="odsLocazioni" DataTextField="descrizione" DataValueField="idxLocazione" SelectedValue='<%# Bind("idxLocazione") %>' /></EditItemTemplate>
            <FooterTemplate><asp:DropDownList ID="dlidxLocazione" runat="server" DataSourceID="odsLocazioni" DataTextField="descrizione" DataValueField="idxLocazione" /></FooterTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="criticita" SortExpression="criticita">
            <ItemTemplate><%# Eval("criticita") %></ItemTemplate>
            <EditItemTemplate><asp:TextBox ID="txtcriticita" runat="server" Text='<%# Bind("criticita") %>' Columns="2" /></EditItemTemplate>
            <FooterTemplate><asp:TextBox ID="txtcriticita" runat="server" Text="0" Columns="2" /></FooterTemplate>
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
<asp:GridView ID="grViewShort" runat="server" DataSourceID="ods" DataKeyNames="idxMacchina" AutoGenerateColumns="false"
    AllowSorting="true" OnDataBound="grViewShort_DataBound">
    <Columns>
        <asp:CommandField ShowSelectButton="true" SelectText="Seleziona" />
        <asp:BoundField DataField="codMacchina" HeaderText="codMacchina" SortExpression="codMacchina" />
        <asp:BoundField DataField="nomeMacchina" HeaderText="nomeMacchina" SortExpression="nomeMacchina" />
    </Columns>
</asp:GridView>
<asp:ObjectDataSource ID="ods" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.MacchineTableAdapter"
    SelectMethod="GetData" UpdateMethod="Update" DeleteMethod="Delete" InsertMethod="Insert" OldValuesParameterFormatString="Original_{0}"
    OnDeleting="validaDelete" OnInserting="recuperaFooter" OnUpdated="ods_Updated" OnInserted="ods_Updated" OnDeleted="ods_Updated">
    <InsertParameters><asp:Parameter Name="idxImpianto" /><asp:Parameter Name="codMacchina" /><asp:Parameter Name="nomeMacchina" /><asp:Parameter Name="modello" /><asp:Parameter Name="matricola" /><asp:Parameter Name="anno" /><asp:Parameter Name="idxLocazione" /><asp:Parameter Name="criticita" /><asp:Parameter Name="dataInizio" /><asp:Parameter Name="dataFine" /></InsertParameters>
    <FilterParameters>
        <asp:Parameter Name="cerca" DefaultValue="" ConvertEmptyStringToNull="false" />
        <asp:ControlParameter Name="idxImpianto" ControlID="lblImpianto" PropertyName="Text" />
    </FilterParameters>
</asp:ObjectDataSource>
<asp:ObjectDataSource ID="odsImpianti" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.SelettoriTableAdapter" SelectMethod="getSelImpianti" />
<asp:ObjectDataSource ID="odsLocazioni" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.AnagLocazioniTableAdapter" SelectMethod="GetData" />
