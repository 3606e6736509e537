<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ContacterGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>联系人管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><pec:ExtendedAnchor ID="EahUserAdd" runat="server" HRef="Contacter.aspx?Action=Add" target="main_right">添加联系人</pec:ExtendedAnchor></li>
            <li><a href="ContacterManage.aspx" target="main_right">联系人管理</a></li>
            <li><a href="ContacterComplexSearch.aspx" target="main_right">联系人高级搜索</a></li>
        </ul>
    </form>
</body>
</html>
