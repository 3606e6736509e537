<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.MemberOrdersGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>会员订单排行</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a href="MemberOrders.aspx" target="main_right">会员订单排行</a></li>
        </ul>
    </form>
</body>
</html>
