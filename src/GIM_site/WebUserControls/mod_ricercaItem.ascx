<%@ Control Language="C#" AutoEventWireup="true" Inherits="GIM_site.WebUserControls.mod_ricercaItem" %>
<asp:HiddenField ID="hdIdxMacchina" runat="server" />
<asp:TextBox ID="txtCerca" runat="server" AutoPostBack="true" OnTextChanged="txtCerca_TextChanged" />
<asp:LinkButton ID="lbtOdsMode" runat="server" OnClick="lbtOdsMode_Click" />
<asp:GridView ID="grView" runat="server" DataSourceID="odsFilt" DataKeyNames="idxItem" AutoGenerateColumns="false"
    AllowPaging="true" PageSize="10" OnSelectedIndexChanged="grView_SelectedIndexChanged" OnPageIndexChanged="grView_PageIndexChanged">
    <Columns>
        <asp:CommandField ShowSelectButton="true" />
        <asp:BoundField DataField="codItem" HeaderText="codItem" />
        <asp:BoundField DataField="descrizione" HeaderText="descrizione" />
        <asp:BoundField DataField="um" HeaderText="um" />
    </Columns>
</asp:GridView>
<asp:ObjectDataSource ID="odsFilt" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.AnagItemsTableAdapter"
    SelectMethod="getByIdxMacc" FilterExpression="codItem LIKE '%{0}%' OR descrizione LIKE '%{0}%'">
    <SelectParameters><asp:ControlParameter Name="idxMacchina" ControlID="hdIdxMacchina" PropertyName="Value" Type="Int32" DefaultValue="0" /></SelectParameters>
    <FilterParameters><asp:ControlParameter ControlID="txtCerca" PropertyName="Text" /></FilterParameters>
</asp:ObjectDataSource>
