<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Shop.Alipay_UserReturn" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>支付宝用户登录</title>
</head>
<body>
    <form id="form1" runat="server">
        <p><asp:Literal ID="Literal5" runat="server" Text="您的用户名：" /><asp:Label ID="lblUserName" runat="server" /></p>
        <p><asp:Literal ID="Literal6" runat="server" Text="您的密码：" /><asp:Label ID="lblUserPassword" runat="server" /></p>
        <p><asp:Button ID="BtnSetPassword" runat="server" Text="修改密码" OnClick="BtnSetPassword_Click" />
            <asp:Button ID="BtnGoShopCart" runat="server" Text="返回购物车" OnClick="BtnGoShopCart_Click" />
            <asp:Label ID="Label1" runat="server" /></p>
    </form>
</body>
</html>
