<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.PackageGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>包装管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a href="PackageManage.aspx" target="main_right">包装管理</a></li>
            <li><a href="PackageUI.aspx?Action=Add" target="main_right">添加包装</a></li>
        </ul>
    </form>
</body>
</html>
