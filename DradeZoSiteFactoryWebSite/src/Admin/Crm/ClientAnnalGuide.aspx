<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ClientAnnalGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>客户联系记录</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a href="ClientAnnal.aspx" target="main_right">添加联系记录</a></li>
            <%= GetOperation() %>
            <li><a href="ClientAnnalSearch.aspx" target="main_right">联系记录高级搜索</a></li>
        </ul>
    </form>
</body>
</html>
