<%@ Page Language="C#" AutoEventWireup="true" Inherits="report_impianti" MasterPageFile="~/ajaxTitle.Master" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p><asp:Label ID="lblIntestazioneReportImpianti" runat="server" /> <asp:HyperLink ID="hlExportPdf" runat="server" Text="PDF" /></p>
    <p><asp:Label ID="lblPrintReportImpianti" runat="server" /> <asp:Button ID="btnPrint" runat="server" Text="Print" OnClick="btnPrint_Click" /></p>
    <asp:HyperLink ID="lnkGuidaPerReport" runat="server" Target="_blank" />
</asp:Content>
