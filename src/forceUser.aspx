<%@ Page Language="C#" AutoEventWireup="true" Inherits="forceUser" MasterPageFile="~/ajaxSimple.Master" %>
<%@ Register Src="~/mod_login.ascx" TagPrefix="uc" TagName="mod_login" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:mod_login ID="Mod_login1" runat="server" />
</asp:Content>
