<%@ Control Language="C#" AutoEventWireup="true" Inherits="mod_famiglieMacchine" %>
<%@ Register Src="~/mod_elFamMacch.ascx" TagPrefix="uc" TagName="mod_elFamMacch" %>
<%@ Register Src="~/mod_elMacch2Fam.ascx" TagPrefix="uc" TagName="mod_elMacch2Fam" %>
<uc:mod_elFamMacch ID="mod_elFamMacch1" runat="server" />
<uc:mod_elMacch2Fam ID="mod_elMacch2Fam1" runat="server" Visible="false" />
<div>
    <asp:Button ID="btnShowAdd" runat="server" OnClick="btnShowAdd_Click" />
    <asp:Label ID="lblWarning" runat="server" CssClass="warning" Visible="false" />
</div>
<asp:Panel ID="pnlSceltaMacchine" runat="server" Visible="false">
    <asp:Label ID="lblMacchineInteressate" runat="server" AssociatedControlID="listMacchine" />
    <asp:TextBox ID="txtCercaMacchine" runat="server" AutoPostBack="true" OnTextChanged="txtCercaMacchine_TextChanged" /><br />
    <asp:ListBox ID="listMacchine" runat="server" SelectionMode="Multiple" Rows="10" DataSourceID="odsMacchine" DataTextField="label" DataValueField="value" /><br />
    <asp:Button ID="btnAddMacchine" runat="server" OnClick="btnAddMacchine_Click" />
</asp:Panel>
<asp:ObjectDataSource ID="odsMacchine" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.SelettoriTableAdapter" SelectMethod="getSelMacchine"
    FilterExpression="label LIKE '%{0}%'">
    <FilterParameters>
        <asp:ControlParameter Name="cerca" ControlID="txtCercaMacchine" PropertyName="Text" ConvertEmptyStringToNull="false" />
    </FilterParameters>
</asp:ObjectDataSource>
