<%@ Page Language="C#" AutoEventWireup="true" Inherits="GIM_site.anagLocazioni" MasterPageFile="~/ajaxTitle.Master" %>
<%@ Register Src="~/GIM_site/WebUserControls/mod_anagLocazioni.ascx" TagPrefix="uc" TagName="mod_anagLocazioni" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:mod_anagLocazioni ID="mod_anagLocazioni1" runat="server" />
</asp:Content>
