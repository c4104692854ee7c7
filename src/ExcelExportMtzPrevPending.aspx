<%@ Page Language="C#" AutoEventWireup="true" Inherits="ExcelExportMtzPrevPending" EnableEventValidation="false" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:GridView ID="grView" runat="server" DataSourceID="ods" AutoGenerateColumns="false" AllowSorting="true" OnDataBound="grView_DataBound">
        <Columns>
            <asp:BoundField DataField="dataScadenza" HeaderText="dataScadenza" SortExpression="dataScadenza" DataFormatString="{0:d}" />
            <asp:BoundField DataField="codImpianto" HeaderText="codImpianto" SortExpression="codImpianto" />
            <asp:BoundField DataField="codMacchina" HeaderText="codMacchina" SortExpression="codMacchina" />
            <asp:BoundField DataField="nomeMacchina" HeaderText="nomeMacchina" SortExpression="nomeMacchina" />
            <asp:BoundField DataField="descrizione" HeaderText="descrizione" SortExpression="descrizione" />
            <asp:BoundField DataField="descrPriorita" HeaderText="descrPriorita" SortExpression="descrPriorita" />
            <asp:BoundField DataField="descrTipo" HeaderText="descrTipo" SortExpression="descrTipo" />
            <asp:BoundField DataField="isFermo" HeaderText="isFermo" SortExpression="isFermo" />
            <asp:BoundField DataField="numIntMtz" HeaderText="numIntMtz" SortExpression="numIntMtz" />
            <asp:BoundField DataField="descrStato" HeaderText="descrStato" SortExpression="descrStato" />
        </Columns>
    </asp:GridView>
    <asp:ObjectDataSource ID="ods" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.v_mtzProPendingTableAdapter" SelectMethod="GetData">
        <FilterParameters>
            <asp:SessionParameter Name="cerca" SessionField="valoreCercato" DefaultValue="" ConvertEmptyStringToNull="false" />
            <asp:SessionParameter Name="idxTipo" SessionField="idxTipo_filt" DefaultValue="0" />
            <asp:SessionParameter Name="idxMacchina" SessionField="idxMacchina_filt" DefaultValue="0" />
        </FilterParameters>
    </asp:ObjectDataSource>
</form>
</body>
</html>
