<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.CouponGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>优惠券管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a href="CouponManage.aspx" target="main_right">优惠券规则管理</a></li>
            <li><a href="Coupon.aspx?Action=Add" target="main_right">添加优惠券规则</a></li>
            <li><a href="CouponList.aspx" target="main_right">优惠券管理</a></li>
        </ul>
    </form>
</body>
</html>
