<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.CourierGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>快递公司管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a href="CourierManage.aspx" target="main_right">快递公司管理</a></li>
            <li><a href="Couriers.aspx?Action=Add" target="main_right">添加快递公司</a></li>
        </ul>
    </form>
</body>
</html>
