<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Shop.PayOnlineStep" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>在线支付</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Localize ID="Localize1" runat="server" Text="在线支付" /></h3>
        <p><asp:Localize ID="Localize2" runat="server" Text="请在新打开的支付平台页面完成支付，支付完成前请不要关闭此页面。" /></p>
    </form>
</body>
</html>
