<%@ Control Language="C#" AutoEventWireup="true" Inherits="mod_chLang" %>
<asp:Label ID="lblScegli" runat="server" />
<asp:DataList ID="dataListLingue" runat="server" DataSourceID="ods_lingueApp" DataKeyField="cod_lingua" OnSelectedIndexChanged="dataListLingue_SelectedIndexChanged">
    <ItemTemplate><asp:LinkButton ID="lnkLingua" runat="server" CommandName="Select" Text='<%# formattaLingua(Eval("cod_lingua"), Eval("descrizione")) %>' /></ItemTemplate>
</asp:DataList>
<asp:ObjectDataSource ID="ods_lingueApp" runat="server" TypeName="SteamWare.DataLayer_GimDataTableAdapters.LINGUETableAdapter" SelectMethod="GetData" />
