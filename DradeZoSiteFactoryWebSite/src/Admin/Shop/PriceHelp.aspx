<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.PriceHelp" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>价格帮助</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>价格帮助</p>
    </form>
</body>
</html>
