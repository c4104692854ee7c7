<%@ Page Language="C#" AutoEventWireup="true" Inherits="insertRichiesta" MasterPageFile="~/ajaxTitle.Master" %>
<%@ Register Src="~/mod_insertRichiesta.ascx" TagPrefix="uc" TagName="mod_insertRichiesta" %>
<%@ Register Src="~/mod_fixCal.ascx" TagPrefix="uc" TagName="mod_fixCal" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:mod_fixCal ID="mod_fixCal1" runat="server" />
    <uc:mod_insertRichiesta ID="mod_insertRichiesta1" runat="server" />
</asp:Content>
