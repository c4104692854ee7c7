<%@ Page Language="C#" AutoEventWireup="true" Inherits="gestAnagrTbl" MasterPageFile="~/ajax.Master" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server" />
