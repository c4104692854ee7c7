<%@ Page Language="C#" AutoEventWireup="true" Inherits="Default" %>
<!DOCTYPE html>
<html><head><title>GIM</title></head>
<body><form id="form1" runat="server"></form></body></html>
