<%@ Control Language="C#" AutoEventWireup="true" Inherits="mod_pageTitleAndSearch" %>
<h2><asp:Label ID="lblTitolo" runat="server" /></h2>
<asp:UpdateProgress ID="updtRicerca" runat="server"><ProgressTemplate>...</ProgressTemplate></asp:UpdateProgress>
