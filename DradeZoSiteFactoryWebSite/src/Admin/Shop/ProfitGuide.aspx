<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.ProfitGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>利润统计</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a href="Profit.aspx" target="main_right">利润统计</a></li>
        </ul>
    </form>
</body>
</html>
