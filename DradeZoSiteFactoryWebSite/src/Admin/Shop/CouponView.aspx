<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.CouponView" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>查看优惠券规则</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <table>
            <tr><td>优惠券名称：</td><td><asp:Label ID="LblCouponName" runat="server" /></td></tr>
            <tr><td>号码格式：</td><td><asp:Label ID="LblCouponNumPattern" runat="server" /></td></tr>
            <tr><td>面值：</td><td><asp:Label ID="LblMoney" runat="server" />元</td></tr>
            <tr><td>状态：</td><td><asp:Label ID="LblState" runat="server" /></td></tr>
            <tr><td>可使用的会员组：</td><td><asp:Label ID="LblUserGroup" runat="server" /></td></tr>
            <tr><td>发放日期：</td><td><asp:Label ID="LblBeginDate" runat="server" /> 至 <asp:Label ID="LblEndDate" runat="server" /></td></tr>
            <tr><td>生成方式：</td><td><asp:Label ID="LblCouponCreateType" runat="server" /></td></tr>
            <tr><td>限制申请次数：</td><td><asp:Label ID="LblLimitNum" runat="server" /></td></tr>
            <tr><td>使用范围：</td><td><asp:Label ID="LblProductLimit" runat="server" /></td></tr>
            <tr><td>使用日期：</td><td><asp:Label ID="LblUseBeginDate" runat="server" /> 至 <asp:Label ID="LblUseEndDate" runat="server" /></td></tr>
            <tr><td>订单金额满：</td><td><asp:Label ID="LblOrderTotalMoney" runat="server" />元</td></tr>
        </table>
        <p><asp:Button ID="BtnReturn" runat="server" Text="返回" OnClick="BtnReturn_Click" /></p>
    </form>
</body>
</html>
