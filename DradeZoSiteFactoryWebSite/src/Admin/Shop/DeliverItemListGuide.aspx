<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.DeliverItemListGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>发退货记录</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a href="DeliverItemList.aspx" target="main_right">所有发退货记录</a></li>
        </ul>
    </form>
</body>
</html>
