<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.PaymentTypeGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>付款方式管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a href="PaymentTypeManage.aspx" target="main_right">付款方式管理</a></li>
            <li><a href="PaymentTypeUI.aspx?Action=Add" target="main_right">添加付款方式</a></li>
        </ul>
    </form>
</body>
</html>
