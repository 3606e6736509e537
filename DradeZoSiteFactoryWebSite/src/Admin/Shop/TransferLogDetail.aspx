<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.TransferLogDetail" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>订单过户记录详情</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <table>
            <tr><td>过户时间：</td><td><asp:Label ID="LblTransferTime" runat="server" /></td></tr>
            <tr><td>订单编号：</td><td><asp:Label ID="LblOrderNum" runat="server" /></td></tr>
            <tr><td>会员名：</td><td><asp:Label ID="LblUserName" runat="server" /></td></tr>
            <tr><td>原会员：</td><td><asp:Label ID="LblOwnerUserName" runat="server" /></td></tr>
            <tr><td>接收会员：</td><td><asp:Label ID="LblTargetUserName" runat="server" /></td></tr>
            <tr><td>手续费：</td><td><asp:Label ID="LblPoundage" runat="server" /></td></tr>
            <tr><td>手续费支付方：</td><td><asp:Label ID="LblPayerUserName" runat="server" /></td></tr>
            <tr><td>操作员：</td><td><asp:Label ID="LblInputer" runat="server" /></td></tr>
            <tr><td>备注：</td><td><asp:Label ID="LblRemark" runat="server" /></td></tr>
        </table>
        <p><a href="TransferLogManage.aspx">返回</a></p>
    </form>
</body>
</html>
