<%@ Control Language="C#" AutoEventWireup="true" Inherits="GIM_site.WebUserControls.mod_tags" %>
<%@ Register Src="~/GIM_site/WebUserControls/mod_anagTags.ascx" TagPrefix="uc" TagName="mod_anagTags" %>
<%@ Register Src="~/GIM_site/WebUserControls/mod_SinonimiTag.ascx" TagPrefix="uc" TagName="mod_SinonimiTag" %>
<asp:Button ID="btnMode" runat="server" OnClick="btnMode_Click" />
<div id="divTags" runat="server"><uc:mod_anagTags ID="mod_anagTags" runat="server" /></div>
<div id="divRicodifica" runat="server"><uc:mod_SinonimiTag ID="mod_SinonimiTag" runat="server" /></div>
