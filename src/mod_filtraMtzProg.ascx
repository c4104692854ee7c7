<%@ Control Language="C#" AutoEventWireup="true" Inherits="WebUserControls_mod_filtraMtzProg" %>
<%@ Register Src="~/mod_filtro.ascx" TagPrefix="uc" TagName="mod_filtro" %>
<div class="filtri">
    <uc:mod_filtro ID="mod_filtroTipo" runat="server" />
    <uc:mod_filtro ID="mod_filtroImpianto" runat="server" Oneh_selValore="eh_selectedImpianto" />
    <uc:mod_filtro ID="mod_filtroMacchina" runat="server" Visible="false" />
</div>
<asp:ObjectDataSource ID="odsTipo" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.SelettoriTableAdapter" SelectMethod="getSelTipoGuasto" />
<asp:ObjectDataSource ID="odsImpianti" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.SelettoriTableAdapter" SelectMethod="getSelImpianti" />
<asp:ObjectDataSource ID="odsMacchine" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.SelettoriTableAdapter" SelectMethod="getSelMacchine" FilterExpression="conditio = '{0}'">
    <FilterParameters><asp:ControlParameter Name="idxImpianto" ControlID="mod_filtroImpianto" PropertyName="valore" Type="String" /></FilterParameters>
</asp:ObjectDataSource>
