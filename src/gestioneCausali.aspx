<%@ Page Language="C#" AutoEventWireup="true" Inherits="gestioneCausali" MasterPageFile="~/ajaxTitle.Master" %>
<%@ Register Src="~/mod_gestCausali.ascx" TagPrefix="uc" TagName="mod_gestCausali" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:mod_gestCausali ID="mod_gestCausali1" runat="server" />
</asp:Content>
