<%@ Page Language="C#" AutoEventWireup="true" Inherits="gestUtentiGIM" MasterPageFile="~/ajaxTitle.Master" %>
<%@ Register Src="~/mod_gestUtentiGIM.ascx" TagPrefix="uc" TagName="mod_gestUtentiGIM" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:mod_gestUtentiGIM ID="mod_gestUtentiGIM1" runat="server" />
</asp:Content>
