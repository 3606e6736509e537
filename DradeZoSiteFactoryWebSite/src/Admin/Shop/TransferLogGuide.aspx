<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.TransferLogGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>订单过户</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a href="TransferLogManage.aspx" target="main_right">订单过户记录</a></li>
        </ul>
    </form>
</body>
</html>
