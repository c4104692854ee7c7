<%@ Control Language="C#" AutoEventWireup="true" Inherits="mod_mtzPrevPending" %>
<asp:HyperLink ID="hlExportExcel" runat="server" />
<asp:GridView ID="grView" runat="server" DataSourceID="ods" DataKeyNames="numIntMtz" AutoGenerateColumns="false"
    AllowSorting="true" AllowPaging="true" PageSize="15" OnDataBound="grView_DataBound" OnPageIndexChanged="grView_PageIndexChanged">
    <Columns>
        <asp:BoundField DataField="dataScadenza" HeaderText="dataScadenza" SortExpression="dataScadenza" DataFormatString="{0:d}" />
        <asp:BoundField DataField="codImpianto" HeaderText="codImpianto" SortExpression="codImpianto" />
        <asp:BoundField DataField="codMacchina" HeaderText="codMacchina" SortExpression="codMacchina" />
        <asp:BoundField DataField="nomeMacchina" HeaderText="nomeMacchina" SortExpression="nomeMacchina" />
        <asp:BoundField DataField="descrizione" HeaderText="descrizione" SortExpression="descrizione" />
        <asp:BoundField DataField="descrPriorita" HeaderText="descrPriorita" SortExpression="descrPriorita" />
        <asp:BoundField DataField="descrTipo" HeaderText="descrTipo" SortExpression="descrTipo" />
        <asp:CheckBoxField DataField="isFermo" HeaderText="isFermo" SortExpression="isFermo" />
        <asp:BoundField DataField="numIntMtz" HeaderText="numIntMtz" SortExpression="numIntMtz" />
        <asp:BoundField DataField="descrStato" HeaderText="descrStato" SortExpression="descrStato" />
    </Columns>
</asp:GridView>
<asp:Label ID="lblNumRec" runat="server" />
<asp:ObjectDataSource ID="ods" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.v_mtzProPendingTableAdapter" SelectMethod="GetData"
    FilterExpression="( codMacchina LIKE '%{0}%' OR nomeMacchina LIKE '%{0}%' OR descrizione LIKE '%{0}%' ) AND ({1} = 0 OR idxTipo = {1}) AND ({2} = 0 OR idxImpianto = {2}) AND ({3} = 0 OR idxMacchina = {3})">
    <FilterParameters>
        <asp:SessionParameter Name="cerca" SessionField="valoreCercato" DefaultValue="" ConvertEmptyStringToNull="false" />
        <asp:SessionParameter Name="idxTipo" SessionField="idxTipo_filt" DefaultValue="0" />
        <asp:SessionParameter Name="idxImpianto" SessionField="idxImpianto_filt" DefaultValue="0" />
        <asp:SessionParameter Name="idxMacchina" SessionField="idxMacchina_filt" DefaultValue="0" />
    </FilterParameters>
</asp:ObjectDataSource>
