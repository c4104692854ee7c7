<%@ Page Language="C#" AutoEventWireup="true" Inherits="aperturaImpianti" MasterPageFile="~/ajaxTitle.Master" %>
<%@ Register Src="~/mod_aperturaImpianti.ascx" TagPrefix="uc" TagName="mod_aperturaImpianti" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:mod_aperturaImpianti ID="mod_aperturaImpianti1" runat="server" />
</asp:Content>
