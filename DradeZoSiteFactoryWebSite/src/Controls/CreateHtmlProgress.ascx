<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.CreateHtmlProgress" %>
<h3><asp:Localize ID="Literal1" runat="server" Text="<%$ Resources:DynamicPageResources, Controls_CreateHtmlProgress_Literal1 %>" /></h3>
<p><asp:Label ID="LblProgress" runat="server" /></p>
<p><a href="javascript:history.back();"><asp:Localize ID="LocBack" runat="server" Text="<%$ Resources:DynamicPageResources, Controls_CreateHtmlProgress_back %>" /></a></p>
<% if (m_Running) { %><script type="text/javascript">setTimeout(function () { location.reload(); }, 1000);</script><% } %>
