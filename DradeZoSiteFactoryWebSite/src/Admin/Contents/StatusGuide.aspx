<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Contents.StatusGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>状态管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a id="EahStatusManage" runat="server" href="StatusManage.aspx">状态管理</a></li>
            <li><a id="EahStatusAdd" runat="server" href="Status.aspx?Action=Add">添加状态</a></li>
        </ul>
    </form>
</body>
</html>
