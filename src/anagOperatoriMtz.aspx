<%@ Page Language="C#" AutoEventWireup="true" Inherits="AnagOperatoriMtz" MasterPageFile="~/ajaxTitle.Master" %>
<%@ Register Src="~/mod_anagOpMtz.ascx" TagPrefix="uc" TagName="mod_anagOpMtz" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:mod_anagOpMtz ID="mod_anagOpMtz1" runat="server" />
</asp:Content>
