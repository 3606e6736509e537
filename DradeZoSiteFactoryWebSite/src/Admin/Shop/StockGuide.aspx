<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.StockGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>库存管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a href="StockManage.aspx" target="main_right">所有出入库单</a></li>
            <li><a href="StockManage.aspx?SearchType=1" target="main_right">入库单</a></li>
            <li><a href="StockManage.aspx?SearchType=2" target="main_right">出库单</a></li>
            <li><a href="Stock.aspx?Action=InStock" target="main_right">添加入库单</a></li>
            <li><a href="Stock.aspx?Action=Shipment" target="main_right">添加出库单</a></li>
        </ul>
    </form>
</body>
</html>
