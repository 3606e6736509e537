<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.ConsignmentGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>发货管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a href="ConsignmentList.aspx" target="main_right">所有订单的发货</a></li>
            <li><a href="ConsignmentList.aspx?SearchType=1" target="main_right">今天的新订单</a></li>
            <li><a href="ConsignmentList.aspx?SearchType=2" target="main_right">最近10天内的新订单</a></li>
            <li><a href="ConsignmentList.aspx?SearchType=3" target="main_right">最近一个月内的新订单</a></li>
        </ul>
    </form>
</body>
</html>
