<%@ Page Language="C#" AutoEventWireup="true" Inherits="assegnazioniMacchineImpianti" MasterPageFile="~/ajaxTitle.Master" %>
<%@ Register Src="~/mod_assegnazioniMacchineImpianti.ascx" TagPrefix="uc" TagName="mod_assegnazioniMacchineImpianti" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:mod_assegnazioniMacchineImpianti ID="mod_assegnazioniMacchineImpianti1" runat="server" />
</asp:Content>
