<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.SaleCountManageHelp" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>销售统计帮助</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>销售统计按商品汇总没有作废、没有删除的订单中的商品：订购数量、销售金额，以及订单已发货和未发货的数量。</p>
        <p>未发货统计只列出还有未发货数量的商品。今天、本周（从星期一起）、本月按订单的下单时间统计；查询可按商品名称中的关键字或购买日期（如 2008-08-08）。</p>
    </form>
</body>
</html>
