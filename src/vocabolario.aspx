<%@ Page Language="C#" AutoEventWireup="true" Inherits="vocabolario" MasterPageFile="~/ajaxSearch.Master" %>
<%@ Register Src="~/mod_vocabolario.ascx" TagPrefix="uc" TagName="mod_vocabolario" %>
<%@ Register Src="~/mod_lemmiVocab.ascx" TagPrefix="uc" TagName="mod_lemmiVocab" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:mod_vocabolario ID="Mod_vocabolario1" runat="server" />
    <uc:mod_lemmiVocab ID="Mod_lemmiVocab1" runat="server" />
</asp:Content>
