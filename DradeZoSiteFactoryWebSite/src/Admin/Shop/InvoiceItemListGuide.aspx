<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.InvoiceItemListGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>发票管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a href="InvoiceItemList.aspx" target="main_right">所有发票</a></li>
        </ul>
    </form>
</body>
</html>
