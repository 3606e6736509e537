<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.SaleListGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>销售明细</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a href="SaleList.aspx" target="main_right">所有销售明细</a></li>
            <li><a href="SaleListSearch.aspx" target="main_right">高级查询</a></li>
        </ul>
    </form>
</body>
</html>
