<%@ Page Language="C#" AutoEventWireup="true" Inherits="calendChiusura" MasterPageFile="~/ajaxTitle.Master" %>
<%@ Register Src="~/mod_calChiusura.ascx" TagPrefix="uc" TagName="mod_calChiusura" %>
<%@ Register Src="~/mod_fixCal.ascx" TagPrefix="uc" TagName="mod_fixCal" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:mod_fixCal ID="mod_fixCal1" runat="server" />
    <uc:mod_calChiusura ID="mod_calChiusura1" runat="server" />
</asp:Content>
