<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ComplainGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>客户投诉</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><pec:ExtendedAnchor ID="ComplainAdd" runat="server" href="Complain.aspx" target="main_right">添加投诉记录</pec:ExtendedAnchor></li>
            <li><a href="ComplainManage.aspx" target="main_right">投诉记录管理</a></li>
            <li><a href="ComplainSearch.aspx" target="main_right">投诉高级搜索</a></li>
        </ul>
    </form>
</body>
</html>
