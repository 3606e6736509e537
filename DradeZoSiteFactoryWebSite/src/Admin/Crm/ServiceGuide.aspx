<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ServiceGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>客户服务</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><pec:ExtendedAnchor ID="ServiceAdd" runat="server" HRef="Service.aspx" target="main_right">添加服务记录</pec:ExtendedAnchor></li>
            <li><a href="ServiceManage.aspx" target="main_right">服务记录管理</a></li>
            <li><a href="ServiceSearch.aspx" target="main_right">服务高级搜索</a></li>
        </ul>
    </form>
</body>
</html>
