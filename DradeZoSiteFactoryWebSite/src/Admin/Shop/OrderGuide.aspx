<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.OrderGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>订单管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li id="OrderMy" runat="server"><a href="OrderList.aspx?Field=Functionary&amp;KeyWord=<%= Server.UrlEncode(DradeZo.Framework.Components.PEContext.Current.Admin.AdminName) %>" target="main_right">我跟单的订单</a></li>
            <li id="OrderAll" runat="server"><a href="OrderList.aspx" target="main_right">所有订单</a></li>
            <li id="OrderToday" runat="server"><a href="OrderList.aspx?SearchType=1" target="main_right">今天的新订单</a></li>
            <li id="Order10Days" runat="server"><a href="OrderList.aspx?SearchType=2" target="main_right">最近10天内的新订单</a></li>
            <li id="Order1Month" runat="server"><a href="OrderList.aspx?SearchType=3" target="main_right">最近一个月内的新订单</a></li>
            <li><a href="OrderList.aspx?SearchType=20" target="main_right">今天收款的订单</a></li>
            <li><a href="OrderList.aspx?Action=CreditProduct" target="main_right">积分商品订单</a></li>
            <li><a href="OrderAdd.aspx" target="main_right">添加订单</a></li>
        </ul>
    </form>
    <form action="OrderList.aspx" method="get" target="main_right">
        <select name="Field"><option value="OrderNum">订单编号</option><option value="UserName">会员名</option><option value="ContacterName">收货人</option>
            <option value="ClientName">客户名称</option><option value="AgentName">代理商</option><option value="Functionary">跟单员</option><option value="Address">地址</option><%= m_OrderTextField %></select>
        <input type="text" name="KeyWord" size="12" /> <input type="submit" value="搜索" />
    </form>
</body>
</html>
