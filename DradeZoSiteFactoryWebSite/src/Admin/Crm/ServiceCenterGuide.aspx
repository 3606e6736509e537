<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ServiceCenterGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>客户服务中心</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a href="QuestionsComplexSearch.aspx" target="main_right">问题高级搜索</a></li>
            <li><a href="QuestionTypeManage.aspx" target="main_right">问题类型管理</a></li>
            <li><a href="ServiceCenter/QuestionAllot.aspx" target="main_right">问题类型分配</a></li>
            <li><a href="QuestionStatistic.aspx" target="main_right">客户问题统计</a></li>
            <li><a href="ReplyStatistic.aspx" target="main_right">问题回复统计</a></li>
            <li><a href="ServiceCenter/OverTimeReplyStatistic.aspx" target="main_right">超时回复统计</a></li>
        </ul>
    </form>
</body>
</html>
