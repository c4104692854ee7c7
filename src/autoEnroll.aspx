<%@ Page Language="C#" AutoEventWireup="true" Inherits="autoEnroll" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title></title>
    <link href="~/css/gim.css" rel="stylesheet" type="text/css" />
</head>
<body>
<form id="form1" runat="server">
    <h2><asp:Label ID="lblRegNewUser" runat="server" /></h2>
    <asp:Label ID="lblSurname" runat="server" AssociatedControlID="txtCognome" /> <asp:TextBox ID="txtCognome" runat="server" />
    <asp:RequiredFieldValidator ID="rfvCognome" runat="server" ControlToValidate="txtCognome" ErrorMessage="*" CssClass="warning" /><br />
    <asp:Label ID="lblName" runat="server" AssociatedControlID="txtNome" /> <asp:TextBox ID="txtNome" runat="server" />
    <asp:RequiredFieldValidator ID="rfvNome" runat="server" ControlToValidate="txtNome" ErrorMessage="*" CssClass="warning" /><br />
    <asp:Label ID="lblEmail" runat="server" AssociatedControlID="txtEmail" /> <asp:TextBox ID="txtEmail" runat="server" />
    <asp:RequiredFieldValidator ID="rfvEmail" runat="server" ControlToValidate="txtEmail" ErrorMessage="*" CssClass="warning" /><br />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
</form>
</body>
</html>
