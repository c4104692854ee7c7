<%@ Page Language="C#" AutoEventWireup="true" Inherits="adminDB" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>GIM - amministrazione DB</title></head>
<body>
<form id="form1" runat="server">
    <h2>DB applicazione</h2>
    <asp:Label ID="lblDbAppVers" runat="server" /><br />
    <asp:Button ID="btnCreaDbProd" runat="server" Text="Crea DB di produzione" OnClick="btnCreaDbProd_Click" />
    <asp:Button ID="btnUpdDbProd" runat="server" Text="Aggiorna DB di produzione" OnClick="btnUpdDbProd_Click" />
    <asp:Button ID="btnResetDbTest" runat="server" Text="Rigenera DB di test" OnClick="btnResetDbTest_Click" /><br />
    Step da <asp:TextBox ID="txtStepFrom" runat="server" Columns="4" /> a <asp:TextBox ID="txtStepTo" runat="server" Columns="4" />
    <asp:Button ID="btnDoReqUpdDbTest" runat="server" Text="Esegui step sul DB di test" OnClick="btnDoReqUpdDbTest_Click" />
    <h2>DB vocabolario</h2>
    <asp:Label ID="lblDbVocVers" runat="server" /><br />
    <asp:Button ID="btnCreaVocab" runat="server" Text="Crea DB vocabolario" OnClick="btnCreaVocab_Click" />
    <asp:Button ID="btnUpdVocab" runat="server" Text="Aggiorna DB vocabolario" OnClick="btnUpdVocab_Click" />
    <h2>DB anagrafiche utenti</h2>
    <asp:Label ID="lblDbAnaVers" runat="server" /><br />
    <asp:Button ID="btnCreaAnag" runat="server" Text="Crea DB anagrafiche" OnClick="btnCreaAnag_Click" />
    <asp:Button ID="btnUpdAnag" runat="server" Text="Aggiorna DB anagrafiche" OnClick="btnUpdAnag_Click" />
    <p><asp:Label ID="lblResult" runat="server" /></p>
</form>
</body>
</html>
