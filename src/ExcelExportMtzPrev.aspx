<%@ Page Language="C#" AutoEventWireup="true" Inherits="GIM_site.ExcelExportMtzPrev" EnableEventValidation="false" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:GridView ID="grView" runat="server" DataSourceID="ods" AutoGenerateColumns="false" OnDataBound="grView_DataBound">
        <Columns>
            <asp:BoundField DataField="idxIntPro" HeaderText="idxIntPro" />
            <asp:BoundField DataField="codImpianto" HeaderText="codImpianto" />
            <asp:BoundField DataField="codMacchina" HeaderText="codMacchina" />
            <asp:BoundField DataField="nomeMacchina" HeaderText="nomeMacchina" />
            <asp:BoundField DataField="descrizione" HeaderText="descrizione" />
            <asp:BoundField DataField="inizio" HeaderText="inizio" DataFormatString="{0:d}" />
            <asp:BoundField DataField="descrFrequenza" HeaderText="descrFrequenza" />
            <asp:BoundField DataField="cadenza" HeaderText="cadenza" />
            <asp:BoundField DataField="descrPriorita" HeaderText="descrPriorita" />
            <asp:BoundField DataField="descrTipo" HeaderText="descrTipo" />
            <asp:BoundField DataField="isFermo" HeaderText="isFermo" />
            <asp:BoundField DataField="prossimaScadenza" HeaderText="prossimaScadenza" DataFormatString="{0:d}" />
        </Columns>
    </asp:GridView>
    <asp:ObjectDataSource ID="ods" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.v_mtzProgExpTableAdapter" SelectMethod="GetData">
        <FilterParameters>
            <asp:SessionParameter Name="cerca" SessionField="valoreCercato" DefaultValue="" ConvertEmptyStringToNull="false" />
            <asp:SessionParameter Name="idxTipo" SessionField="idxTipo_filt" DefaultValue="0" />
            <asp:SessionParameter Name="idxMacchina" SessionField="idxMacchina_filt" DefaultValue="0" />
        </FilterParameters>
    </asp:ObjectDataSource>
</form>
</body>
</html>
