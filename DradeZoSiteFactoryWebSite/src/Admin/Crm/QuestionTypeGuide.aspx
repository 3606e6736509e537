<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.QuestionTypeGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>问题类型</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <ul>
            <li><a href="QuestionTypeManage.aspx" target="main_right">问题类型管理</a></li>
            <li><a href="QuestionType.aspx" target="main_right">添加问题类型</a></li>
        </ul>
    </form>
</body>
</html>
