<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.CompareHitsOrderNumberGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>浏览与购买对比</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a href="CompareHitsOrderNumber.aspx" target="main_right">浏览与购买对比</a></li>
        </ul>
    </form>
</body>
</html>
