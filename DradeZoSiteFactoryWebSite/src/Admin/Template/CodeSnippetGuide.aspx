<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Template.CodeSnippetGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>代码段管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a href="CodeSnippetManage.aspx" target="main_right">代码段管理</a></li>
            <li><a href="CodeSnippet.aspx" target="main_right">添加代码段</a></li>
        </ul>
    </form>
</body>
</html>
