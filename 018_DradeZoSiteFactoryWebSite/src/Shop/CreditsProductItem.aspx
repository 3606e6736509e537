<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Shop.CreditsProductItem" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>积分商品</title>
</head>
<body>
    <form id="form1" runat="server">
        <input type="hidden" id="HdnUserCredits" runat="server" />
    </form>
</body>
</html>
