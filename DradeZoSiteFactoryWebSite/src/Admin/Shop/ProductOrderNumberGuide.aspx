<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.ProductOrderNumberGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>商品销售排行</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a href="ProductOrderNumber.aspx" target="main_right">商品销售排行</a></li>
        </ul>
    </form>
</body>
</html>
