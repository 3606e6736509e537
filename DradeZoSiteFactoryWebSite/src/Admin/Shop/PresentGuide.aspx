<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.PresentGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>促销商品管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a href="PresentManager.aspx" target="main_right">促销商品管理</a></li>
            <%= getOperate() %>
            <li><a href="PresentManager.aspx?Type=1" target="main_right">积分商品管理</a></li>
        </ul>
    </form>
</body>
</html>
