<%@ Page Language="C#" AutoEventWireup="true" Inherits="GIM_site.AnagTipoRisorsa" MasterPageFile="~/ajaxTitle.Master" %>
<%@ Register Src="~/GIM_site/WebUserControls/mod_tipoRisorsa.ascx" TagPrefix="uc" TagName="mod_tipoRisorsa" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:mod_tipoRisorsa ID="mod_tipoRisorsa1" runat="server" />
</asp:Content>
