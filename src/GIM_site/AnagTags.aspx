<%@ Page Language="C#" AutoEventWireup="true" Inherits="GIM_site.AnagTags" MasterPageFile="~/ajaxTitle.Master" %>
<%@ Register Src="~/GIM_site/WebUserControls/mod_tags.ascx" TagPrefix="uc" TagName="mod_tags" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:mod_tags ID="mod_tags" runat="server" />
</asp:Content>
