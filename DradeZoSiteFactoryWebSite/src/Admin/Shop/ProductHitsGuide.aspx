<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.ProductHitsGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>商品浏览排行</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a href="ProductHits.aspx" target="main_right">商品浏览排行</a></li>
        </ul>
    </form>
</body>
</html>
