<%@ Control Language="C#" AutoEventWireup="true" Inherits="mod_fixCal" %>
<%-- calendari: il popup sta sopra agli altri controlli --%>
<style type="text/css">.ajax__calendar_container { z-index: 1000; }</style>
