<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Login" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>后台登录</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>管理员名：<asp:TextBox ID="TxtAdminName" runat="server" /></p>
        <p>密码：<asp:TextBox ID="TxtPassword" runat="server" TextMode="Password" /></p>
        <p>管理认证码：<asp:TextBox ID="TxtManageCode" runat="server" TextMode="Password" /></p>
        <p><asp:Button ID="BtnLogin" runat="server" Text="登录" OnClick="BtnLogin_Click" /></p>
    </form>
</body>
</html>
