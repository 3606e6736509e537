<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.DeliverItemDetail" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>发退货详细信息</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <table>
            <tr><th>日期</th><td><asp:Label ID="LblDeliverDate" runat="server" /></td></tr>
            <tr><th>方向</th><td><asp:Label ID="LblDeliverDirection" runat="server" /></td></tr>
            <tr><th>客户名称</th><td><asp:Label ID="LblClientName" runat="server" /></td></tr>
            <tr><th>用户名</th><td><asp:Label ID="LblUserName" runat="server" /></td></tr>
            <tr><th>收货人</th><td><asp:Label ID="LblContacterName" runat="server" /></td></tr>
            <tr><th>订单编号</th><td><asp:Label ID="LblOrderNum" runat="server" /></td></tr>
            <tr><th>快递公司</th><td><asp:Label ID="LblExpressCompany" runat="server" /></td></tr>
            <tr><th>快递单号</th><td><asp:Label ID="LblExpressNumber" runat="server" /></td></tr>
            <tr><th>经手人</th><td><asp:Label ID="LblHandlerName" runat="server" /></td></tr>
            <tr><th>签收</th><td><asp:Label ID="LblReceived" runat="server" /></td></tr>
            <tr><th>备注</th><td><asp:Label ID="LblRemark" runat="server" /></td></tr>
            <tr><th>说明</th><td><asp:Label ID="LbeMemo" runat="server" /></td></tr>
        </table>
    </form>
</body>
</html>
