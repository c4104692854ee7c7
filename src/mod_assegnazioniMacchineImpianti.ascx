<%@ Control Language="C#" AutoEventWireup="true" Inherits="mod_assegnazioniMacchineImpianti" %>
<%@ Register Src="~/GIM_site/mod_macchine.ascx" TagPrefix="uc" TagName="mod_macchine" %>
<asp:Label ID="lblWarning" runat="server" CssClass="warning" Visible="false" />
<table>
    <tr>
        <td>
            <asp:DropDownList ID="ddlImpianto_A" runat="server" DataSourceID="ods" DataTextField="label" DataValueField="value" AutoPostBack="true"
                OnSelectedIndexChanged="ddlImpianto_A_SelectedIndexChanged" OnDataBound="ddlImpianto_A_DataBound" />
            <uc:mod_macchine ID="mod_macchine1" runat="server" dispLessCol="true" vistaModulo="VistaRidotta" />
        </td>
        <td>
            <asp:Button ID="btnA2B" runat="server" Text="Sposta in B" OnClick="btnA2B_Click" /><br />
            <asp:Button ID="btnB2A" runat="server" Text="Sposta in A" OnClick="btnB2A_Click" />
        </td>
        <td>
            <asp:DropDownList ID="ddlImpianto_B" runat="server" DataSourceID="ods" DataTextField="label" DataValueField="value" AutoPostBack="true"
                OnSelectedIndexChanged="ddlImpianto_B_SelectedIndexChanged" OnDataBound="ddlImpianto_B_DataBound" />
            <uc:mod_macchine ID="mod_macchine2" runat="server" dispLessCol="true" vistaModulo="VistaRidotta" />
        </td>
    </tr>
</table>
<asp:ObjectDataSource ID="ods" runat="server" TypeName="GIM_data.DS_applicazioneTableAdapters.SelettoriTableAdapter" SelectMethod="getSelImpianti" />
