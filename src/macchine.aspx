<%@ Page Language="C#" AutoEventWireup="true" Inherits="macchine" MasterPageFile="~/ajaxTitle.Master" %>
<%@ Register Src="~/GIM_site/mod_macchine.ascx" TagPrefix="uc" TagName="mod_macchine" %>
<%@ Register Src="~/mod_fixCal.ascx" TagPrefix="uc" TagName="mod_fixCal" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:mod_fixCal ID="mod_fixCal1" runat="server" />
    <uc:mod_macchine ID="mod_macchine1" runat="server" />
</asp:Content>
