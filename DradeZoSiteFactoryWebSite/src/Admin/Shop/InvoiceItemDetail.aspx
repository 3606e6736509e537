<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.InvoiceItemDetail" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>发票详细信息</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <table>
            <tr><th>客户名称</th><td><asp:Label ID="LblClientName" runat="server" /></td></tr>
            <tr><th>订单编号</th><td><asp:Label ID="LblOrderNum" runat="server" /></td></tr>
            <tr><th>订单金额</th><td><asp:Label ID="LblMoneyTotal" runat="server" /></td></tr>
            <tr><th>已收款</th><td><asp:Label ID="LblMoneyReceipt" runat="server" /></td></tr>
            <tr><th>开票日期</th><td><asp:Label ID="LblInvoiceDate" runat="server" /></td></tr>
            <tr><th>发票类型</th><td><asp:Label ID="LblInvoiceType" runat="server" /></td></tr>
            <tr><th>发票号码</th><td><asp:Label ID="LblInvoiceNum" runat="server" /></td></tr>
            <tr><th>发票抬头</th><td><asp:Label ID="LblInvoiceTitle" runat="server" /></td></tr>
            <tr><th>发票内容</th><td><asp:Label ID="LblInvoiceContent" runat="server" /></td></tr>
            <tr><th>发票金额</th><td><asp:Label ID="LblTotalMoney" runat="server" /></td></tr>
            <tr><th>开票人</th><td><asp:Label ID="LblDrawer" runat="server" /></td></tr>
            <tr><th>录入者</th><td><asp:Label ID="LblInputer" runat="server" /></td></tr>
            <tr><th>录入时间</th><td><asp:Label ID="LblInputTime" runat="server" /></td></tr>
            <tr><th>备注</th><td><asp:Label ID="LbeMemo" runat="server" /></td></tr>
        </table>
    </form>
</body>
</html>
