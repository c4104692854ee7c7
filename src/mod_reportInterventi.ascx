<%@ Control Language="C#" AutoEventWireup="true" Inherits="mod_reportInterventi" %>
<%@ Register Src="~/mod_periodoAnalisi.ascx" TagPrefix="uc" TagName="mod_periodoAnalisi" %>
<uc:mod_periodoAnalisi ID="mod_periodoAnalisi1" runat="server" />
<table>
    <tr>
        <td>
            <asp:Label ID="lblImpiantiInteressati" runat="server" /><br />
            <asp:ListBox ID="listImpianti" runat="server" SelectionMode="Multiple" Rows="10" AutoPostBack="true" DataSourceID="odsImpianti" DataTextField="label" DataValueField="value" OnDataBound="listImpianti_DataBound" OnSelectedIndexChanged="listImpianti_SelectedIndexChanged" />
        </td>
        <td>
            <asp:Label ID="lblMacchineInteressate" runat="server" /><br />
            <asp:ListBox ID="listMacchine" runat="server" SelectionMode="Multiple" Rows="10" AutoPostBack="true" DataSourceID="odsMacchine" DataTextField="label" DataValueField="value" OnDataBound="listMacchine_DataBound" OnSelectedIndexChanged="listMacchine_SelectedIndexChanged" />
        </td>
        <td>
            <asp:Label ID="lblMostraStati" runat="server" /><br />
            <asp:ListBox ID="listaStati" runat="server" SelectionMode="Multiple" Rows="5" AutoPostBack="true" DataSourceID="ods" DataTextField="descrizione" DataValueField="idxStato" OnDataBound="listaStati_DataBound" OnSelectedIndexChanged="listaStati_SelectedIndexChanged" /><br />
            <asp:CheckBox ID="chkShowOnlyMacchFerma" runat="server" AutoPostBack="true" OnCheckedChanged="chkShowOnlyMacchFerma_CheckedChanged" /><br />
            <asp:CheckBox ID="chkShowMtzPrev" runat="server" AutoPostBack="true" OnCheckedChanged="chkShowMtzPrev_CheckedChanged" />
        </td>
    </tr>
</table>
<p>
    <asp:Label ID="lblReportInterventi" runat="server" /> <asp:HyperLink ID="hlElencoInterventi_Pdf" runat="server" Text="PDF" /><br />
    <asp:Label ID="lblReportMTBFMTTR" runat="server" /> <asp:HyperLink ID="hlMTBF_MTTR_Pdf" runat="server" Text="PDF" /><br />
    <asp:HyperLink ID="lnkGuidaPerReport" runat="server" Target="_blank" />
</p>
<div id="divExcelExp" runat="server">
    <asp:HyperLink ID="hlExcelExportIntExt" runat="server" NavigateUrl="~/GIM_site/ExcelExportReportIntAll.aspx" /><br />
    <asp:Label ID="lblExcelExportAllData" runat="server" /> <asp:HyperLink ID="hlExcelExportAllData" runat="server" Text="CSV" NavigateUrl="~/GIM_site/ExcelExportAllData.aspx" /><br />
    <asp:Label ID="lblExcelPowerPivot" runat="server" /> <asp:HyperLink ID="hlExcelPowerPivot" runat="server" Text="XLSX" NavigateUrl="~/Reports/WebGIM_PivotExcel.xlsx" />
    <asp:RadioButtonList ID="rblFormato" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="rblFormato_SelectedIndexChanged">
        <asp:ListItem Value="STD" Selected="True">STD</asp:ListItem>
        <asp:ListItem Value="PRO">PRO</asp:ListItem>
    </asp:RadioButtonList>
    <asp:Label ID="lblExcelInstruction" runat="server" />
</div>
<asp:ObjectDataSource ID="odsImpianti" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.SelettoriTableAdapter" SelectMethod="getSelImpianti" />
<asp:ObjectDataSource ID="odsMacchine" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.SelettoriTableAdapter" SelectMethod="getSelMacchine" />
<asp:ObjectDataSource ID="ods" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.AnagStatiTableAdapter" SelectMethod="GetData" />
