<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.SaleCountGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>销售统计</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a href="SaleCount.aspx?InfoType=All&amp;SearchType=0" target="main_right">所有销售统计</a></li>
            <li><a href="SaleCount.aspx?InfoType=All&amp;SearchType=Day" target="main_right">今天发货统计</a></li>
            <li><a href="SaleCount.aspx?InfoType=All&amp;SearchType=Week" target="main_right">本周发货统计</a></li>
            <li><a href="SaleCount.aspx?InfoType=All&amp;SearchType=Month" target="main_right">本月发货统计</a></li>
            <li><a href="SaleCount.aspx?InfoType=NoDeliver&amp;SearchType=AllNoDeliver" target="main_right">所有未发货统计</a></li>
            <li><a href="SaleCount.aspx?InfoType=NoDeliver&amp;SearchType=Day" target="main_right">今天未发货统计</a></li>
            <li><a href="SaleCount.aspx?InfoType=NoDeliver&amp;SearchType=Week" target="main_right">本周未发货统计</a></li>
            <li><a href="SaleCount.aspx?InfoType=NoDeliver&amp;SearchType=Month" target="main_right">本月未发货统计</a></li>
            <li><a href="SaleCountManageHelp.aspx" target="main_right">帮助</a></li>
        </ul>
        <p><select id="Select1" runat="server"><option value="All">销售统计</option><option value="NoDeliver">未发货统计</option></select>
            <select id="Select2" runat="server"><option value="ProductName">商品名称</option><option value="InputTime">购买时间</option></select>
            <input type="text" id="TxtKeyWord" />
            <input type="button" value="查询" onclick="parent.frames['main_right'].location='SaleCount.aspx?InfoType='+document.getElementById('Select1').value+'&amp;SearchType='+document.getElementById('Select2').value+'&amp;KeyWord='+encodeURIComponent(document.getElementById('TxtKeyWord').value);" /></p>
    </form>
</body>
</html>
