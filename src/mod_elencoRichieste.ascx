<%@ Control Language="C#" AutoEventWireup="true" Inherits="mod_elencoRichieste" %>
<%@ Register Src="~/mod_periodoAnalisi.ascx" TagPrefix="uc" TagName="mod_periodoAnalisi" %>
<uc:mod_periodoAnalisi ID="mod_periodoAnalisi1" runat="server" />
<div>
    <asp:DropDownList ID="ddlFiltAmbito" runat="server" AutoPostBack="true" CausesValidation="false" OnSelectedIndexChanged="ddlFiltAmbito_SelectedIndexChanged">
        <asp:ListItem Value="All" Text="Tutti gli ambiti" />
        <asp:ListItem Value="MtzPre" Text="Solo manutenzione programmata" />
        <asp:ListItem Value="NoMtzPre" Text="Senza manutenzione programmata" />
    </asp:DropDownList>
    <asp:CheckBox ID="chkMostraIntChiusi" runat="server" AutoPostBack="true" CausesValidation="false" OnCheckedChanged="chkMostraIntChiusi_CheckedChanged" />
    <asp:Label ID="lblNumRec" runat="server" />
    <asp:Label ID="lblWarning" runat="server" CssClass="warning" Visible="false" />
    <asp:HiddenField ID="hfValoreCercato" runat="server" />
</div>
<asp:GridView ID="grView" runat="server" DataSourceID="ods" DataKeyNames="numIntMtz" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" PageSize="15"
    OnRowDataBound="grView_RowDataBound" OnDataBound="grView_DataBound" OnSelectedIndexChanged="grView_SelectedIndexChanged" OnPageIndexChanged="grView_PageIndexChanged">
    <Columns>
        <asp:CommandField ShowSelectButton="true" SelectText="&gt;&gt;" />
        <asp:BoundField DataField="numIntMtz" HeaderText="numIntMtz" SortExpression="numIntMtz" />
        <asp:BoundField DataField="dataRichiesta" HeaderText="dataRichiesta" SortExpression="dataRichiesta" DataFormatString="{0:dd/MM/yy HH:mm}" />
        <asp:BoundField DataField="codImpianto" HeaderText="codImpianto" SortExpression="codImpianto" />
        <asp:BoundField DataField="nomeMacchina" HeaderText="nomeMacchina" SortExpression="nomeMacchina" />
        <asp:TemplateField HeaderText="descrStato" SortExpression="idxStato">
            <ItemTemplate><asp:Label ID="lblStato" runat="server" CssClass='<%# stileDaStato(Eval("idxStato")) %>' Text='<%# HttpUtility.HtmlEncode(Eval("descrStato")) %>' /></ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="descrPriorita" SortExpression="idxPriorita">
            <ItemTemplate><asp:Label ID="lblPriorita" runat="server" CssClass='<%# stileDaPrior(Eval("idxPriorita")) %>' Text='<%# HttpUtility.HtmlEncode(Eval("descrPriorita")) %>' /></ItemTemplate>
        </asp:TemplateField>
        <asp:BoundField DataField="descrTipo" HeaderText="descrTipo" SortExpression="descrTipo" />
        <asp:BoundField DataField="descrAmbito" HeaderText="descrAmbito" SortExpression="descrAmbito" />
        <asp:TemplateField HeaderText="descrizione" SortExpression="descrizione">
            <ItemTemplate><asp:Label ID="lblDescrizione" runat="server" Text='<%# HttpUtility.HtmlEncode(trimmaTesto(Eval("descrizione"), 60)) %>' ToolTip='<%# Eval("descrizione") %>' /></ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="fermaDalle" SortExpression="fermaDalle">
            <ItemTemplate><asp:Label ID="lblFermo" runat="server" CssClass="warning" Visible='<%# Eval("isFermo") %>' Text='<%# formatFermaDalle(Eval("fermaDalle")) %>' /></ItemTemplate>
        </asp:TemplateField>
        <asp:BoundField DataField="richiedente" HeaderText="richiedente" SortExpression="richiedente" />
        <asp:TemplateField>
            <ItemTemplate>
                <asp:HyperLink ID="hlTicket" runat="server" NavigateUrl='<%# formattaUrl(Eval("numIntMtz")) %>' Target="_blank" Text="PDF" />
                <asp:ImageButton ID="btnPrendeInCarico" runat="server" ImageUrl="~/images/presaInCarico.png" AlternateText="presaInCarico" CausesValidation="false"
                    CommandArgument='<%# Eval("numIntMtz") %>' Enabled='<%# isPrInCarEnabl(Eval("numIntMtz")) %>' ToolTip='<%# traduci("presaInCarico") %>' OnClick="btnPrendeInCarico_Click" />
            </ItemTemplate>
        </asp:TemplateField>
    </Columns>
</asp:GridView>
<asp:ObjectDataSource ID="ods" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.v_intervExpTableAdapter" SelectMethod="getByPeriodoRicerca"
    FilterExpression="('{3}' = 'True' OR idxStato < 3) AND ({0} = 0 OR idxTipo = {0}) AND ({1} = 0 OR idxImpianto = {1}) AND ({2} = 0 OR idxMacchina = {2}) AND ('{4}' = 'All' OR ('{4}' = 'MtzPre' AND idxAmbito = 7) OR ('{4}' = 'NoMtzPre' AND idxAmbito <> 7))">
    <SelectParameters>
        <asp:SessionParameter Name="inizio" SessionField="_inizio" Type="DateTime" />
        <asp:SessionParameter Name="fine" SessionField="_fine" Type="DateTime" />
        <%-- dalla sessione: il campo nascosto ripubblica la parola vecchia dopo una ricerca vuota --%>
        <asp:SessionParameter Name="valoreCercato" SessionField="valoreCercato" Type="String" DefaultValue="" ConvertEmptyStringToNull="false" />
    </SelectParameters>
    <FilterParameters>
        <asp:SessionParameter Name="idxTipo" SessionField="idxTipo_filt" Type="Int32" DefaultValue="0" />
        <asp:SessionParameter Name="idxImpianto" SessionField="idxImpianto_filt" Type="Int32" DefaultValue="0" />
        <asp:SessionParameter Name="idxMacchina" SessionField="idxMacchina_filt" Type="Int32" DefaultValue="0" />
        <asp:ControlParameter Name="mostraChiusi" ControlID="chkMostraIntChiusi" PropertyName="Checked" />
        <asp:ControlParameter Name="ambito" ControlID="ddlFiltAmbito" PropertyName="SelectedValue" />
    </FilterParameters>
</asp:ObjectDataSource>
<asp:ObjectDataSource ID="odsAmbito" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.AnagAmbitoGuastoTableAdapter" SelectMethod="GetData" />
