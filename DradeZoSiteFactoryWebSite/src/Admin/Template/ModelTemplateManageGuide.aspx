<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Template.ModelTemplateManageGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>生成模型模板管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a href="ModelTemplateManage.aspx" target="main_right">生成模型模板管理</a></li>
            <li><a href="ModelTemplateEdit.aspx" target="main_right">添加模型模板</a></li>
            <li><a href="ModelTemplateCreate.aspx" target="main_right">生成模型模板</a></li>
        </ul>
        <pe:XLoadTree ID="XLoadTemplateTree" runat="server" XmlSrc="ModelTemplateDirectoriesXML.aspx" />
    </form>
</body>
</html>
