<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Shop.Alipay_UserShareToPayment" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>支付宝用户登录</title>
</head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
