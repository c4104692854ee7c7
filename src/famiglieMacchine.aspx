<%@ Page Language="C#" AutoEventWireup="true" Inherits="famiglieMacchine" MasterPageFile="~/ajaxTitle.Master" %>
<%@ Register Src="~/mod_famiglieMacchine.ascx" TagPrefix="uc" TagName="mod_famiglieMacchine" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:mod_famiglieMacchine ID="mod_famiglieMacchine1" runat="server" />
</asp:Content>
