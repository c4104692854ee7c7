<%@ Page Language="C#" AutoEventWireup="true" Inherits="mtzProg" MasterPageFile="~/ajaxSearch.Master" %>
<%@ Register Src="~/mod_filtraMtzProg.ascx" TagPrefix="uc" TagName="mod_filtraMtzProg" %>
<%@ Register Src="~/mod_dettMtzProg.ascx" TagPrefix="uc" TagName="mod_dettMtzProg" %>
<%@ Register Src="~/mod_elencoMtzProg.ascx" TagPrefix="uc" TagName="mod_elencoMtzProg" %>
<%@ Register Src="~/mod_fixCal.ascx" TagPrefix="uc" TagName="mod_fixCal" %>
<%@ Register Src="~/GIM_site/mod_mtzPrevPending.ascx" TagPrefix="uc" TagName="mod_mtzPrevPending" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:mod_fixCal ID="mod_fixCal1" runat="server" />
    <uc:mod_filtraMtzProg ID="mod_filtraMtzProg1" runat="server" />
    <ajaxToolkit:TabContainer ID="TabContainer1" runat="server">
        <ajaxToolkit:TabPanel ID="TabProgrammaMtz" runat="server"><ContentTemplate>
            <uc:mod_dettMtzProg ID="mod_dettMtzProg1" runat="server" Visible="false" />
            <uc:mod_elencoMtzProg ID="mod_elencoMtzProg1" runat="server" />
        </ContentTemplate></ajaxToolkit:TabPanel>
        <ajaxToolkit:TabPanel ID="TabScadenzeMtz" runat="server"><ContentTemplate>
            <uc:mod_mtzPrevPending ID="mod_mtzPrevPending1" runat="server" />
        </ContentTemplate></ajaxToolkit:TabPanel>
    </ajaxToolkit:TabContainer>
</asp:Content>
