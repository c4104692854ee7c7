<%@ Page Language="C#" AutoEventWireup="true" Inherits="anagAmbitiGuasto" MasterPageFile="~/ajaxTitle.Master" %>
<%@ Register Src="~/mod_anagAmbitiGuasto.ascx" TagPrefix="uc" TagName="mod_anagAmbitiGuasto" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:mod_anagAmbitiGuasto ID="mod_anagAmbitiGuasto1" runat="server" />
</asp:Content>
