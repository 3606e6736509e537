<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.AnalyticsUI.StatOnline" %>
<!DOCTYPE html>
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
</head>
<body>
    <form id="form1" runat="server">
        <asp:Localize ID="Localize1" runat="server" Text="<%$ Resources:DynamicPageResources, Analytics_StatOnline_Page %>" />
    </form>
</body>
</html>
