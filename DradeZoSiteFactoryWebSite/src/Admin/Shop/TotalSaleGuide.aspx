<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.TotalSaleGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>销售统计</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a href="TotalSale.aspx" target="main_right">销售汇总</a></li>
        </ul>
    </form>
</body>
</html>
