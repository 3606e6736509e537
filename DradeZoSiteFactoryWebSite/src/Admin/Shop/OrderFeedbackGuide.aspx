<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.OrderFeedbackGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>订单反馈</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a href="OrderFeedbackManage.aspx" target="main_right">订单反馈管理</a></li>
        </ul>
    </form>
</body>
</html>
