<%@ Page Language="C#" AutoEventWireup="true" Inherits="unauthorized" MasterPageFile="~/ajaxSimple.Master" %>
<%@ Register Src="~/mod_unauthorized.ascx" TagPrefix="uc" TagName="mod_unauthorized" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:mod_unauthorized ID="Mod_unauthorized1" runat="server" />
</asp:Content>
