<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Accessories.PayPlatformGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>在线支付平台</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a href="PayPlatformManage.aspx" target="main_right">在线支付平台管理</a></li>
        </ul>
    </form>
</body>
</html>
