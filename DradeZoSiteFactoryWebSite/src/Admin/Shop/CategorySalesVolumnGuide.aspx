<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.CategorySalesVolumnGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>类别销售量排行</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a href="CategorySalesVolumn.aspx" target="main_right">类别销售量排行</a></li>
        </ul>
    </form>
</body>
</html>
