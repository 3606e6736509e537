<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Template.StyleGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>风格管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a href="CodeSnippetManage.aspx" target="main_right">代码段管理</a></li>
            <li><a href="ModelTemplateManage.aspx" target="main_right">生成模型模板管理</a></li>
            <li><a href="FrontPageTemplateConfig.aspx" target="main_right">前台动态页面模板设置</a></li>
        </ul>
    </form>
</body>
</html>
