<%@ Page Language="C#" AutoEventWireup="true" Inherits="tipoGuasto" MasterPageFile="~/ajaxTitle.Master" %>
<%@ Register Src="~/mod_tipoGuasto.ascx" TagPrefix="uc" TagName="mod_tipoGuasto" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:mod_tipoGuasto ID="mod_tipoGuasto1" runat="server" />
</asp:Content>
