<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Contents.MoodGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>心情指数</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a href="MoodManage.aspx">心情指数方案管理</a></li>
            <li><a href="Mood.aspx?Action=Add">添加心情指数方案</a></li>
        </ul>
    </form>
</body>
</html>
