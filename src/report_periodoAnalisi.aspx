<%@ Page Language="C#" AutoEventWireup="true" Inherits="test" MasterPageFile="~/ajaxSimple.Master" %>
<%@ Register Src="~/mod_periodoAnalisi.ascx" TagPrefix="uc" TagName="mod_periodoAnalisi" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:mod_periodoAnalisi ID="mod_periodoAnalisi1" runat="server" />
</asp:Content>
