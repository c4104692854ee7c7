<%@ Page Language="C#" AutoEventWireup="true" Inherits="menu" MasterPageFile="~/ajaxTitle.Master" %>
<%@ Register Src="~/GIM_site/mod_main_help.ascx" TagPrefix="uc" TagName="mod_main_help" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:mod_main_help ID="mod_main_help" runat="server" />
</asp:Content>
