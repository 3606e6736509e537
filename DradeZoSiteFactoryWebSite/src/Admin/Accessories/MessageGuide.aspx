<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Accessories.MessageGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>短消息</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a href="MessageManage.aspx" target="main_right">短消息管理</a></li>
        </ul>
    </form>
</body>
</html>
