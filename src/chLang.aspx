<%@ Page Language="C#" AutoEventWireup="true" Inherits="chLang" MasterPageFile="~/ajaxTitle.Master" %>
<%@ Register Src="~/mod_chLang.ascx" TagPrefix="uc" TagName="mod_chLang" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:mod_chLang ID="Mod_chLang1" runat="server" />
</asp:Content>
