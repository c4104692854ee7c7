<%@ Page Language="C#" AutoEventWireup="true" Inherits="GIM_site.ExcelExportReportIntAll" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title></title></head>
<body><form id="form1" runat="server">
    <asp:HiddenField ID="hfUsername" runat="server" />
    <asp:GridView ID="grView" runat="server" AutoGenerateColumns="false" DataSourceID="ods" OnDataBound="grView_DataBound">
        <Columns>
            <asp:BoundField DataField="numIntMtz" HeaderText="numIntMtz" />
            <asp:BoundField DataField="dataRichiesta" HeaderText="dataRichiesta" DataFormatString="{0:dd/MM/yyyy HH:mm}" />
            <asp:BoundField DataField="codImpianto" HeaderText="codImpianto" />
            <asp:BoundField DataField="descrImpianto" HeaderText="descrImpianto" />
            <asp:BoundField DataField="codMacchina" HeaderText="codMacchina" />
            <asp:BoundField DataField="nomeMacchina" HeaderText="nomeMacchina" />
            <asp:BoundField DataField="descrStato" HeaderText="descrStato" />
            <asp:BoundField DataField="descrPriorita" HeaderText="descrPriorita" />
            <asp:BoundField DataField="descrTipo" HeaderText="descrTipo" />
            <asp:BoundField DataField="descrAmbito" HeaderText="descrAmbito" />
            <asp:BoundField DataField="descrCausale" HeaderText="descrCausale" />
            <asp:BoundField DataField="descrizione" HeaderText="descrizione" />
            <asp:BoundField DataField="richiedente" HeaderText="richiedente" />
            <asp:BoundField DataField="fermaDalle" HeaderText="fermaDalle" DataFormatString="{0:dd/MM/yyyy HH:mm}" />
            <asp:BoundField DataField="operatore" HeaderText="operatore" />
            <asp:BoundField DataField="dataPresaInCarico" HeaderText="dataPresaInCarico" DataFormatString="{0:dd/MM/yyyy HH:mm}" />
            <asp:BoundField DataField="inizioLavori" HeaderText="inizioLavori" DataFormatString="{0:dd/MM/yyyy HH:mm}" />
            <asp:BoundField DataField="fineLavori" HeaderText="fineLavori" DataFormatString="{0:dd/MM/yyyy HH:mm}" />
            <asp:BoundField DataField="lavoroEseguito" HeaderText="lavoroEseguito" />
            <asp:TemplateField HeaderText="isMtzProg"><ItemTemplate><%# isMtzProg(Eval("isMtzProg")) %></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:ObjectDataSource ID="ods" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.v_intervExpTableAdapter" SelectMethod="getByUtente">
        <SelectParameters><asp:ControlParameter Name="userNameAD" ControlID="hfUsername" PropertyName="Value" Type="String" /></SelectParameters>
    </asp:ObjectDataSource>
</form></body>
</html>
