<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.DeliverTypeGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>送货方式管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a href="DeliverTypeManage.aspx" target="main_right">送货方式管理</a></li>
            <li><a href="DeliverTypeUI.aspx?Action=Add" target="main_right">添加送货方式</a></li>
        </ul>
    </form>
</body>
</html>
