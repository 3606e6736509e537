<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.PresentProjectGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>促销方案管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a href="PresentProjectManage.aspx" target="main_right">促销方案管理</a></li>
            <%= getOperate() %>
        </ul>
    </form>
</body>
</html>
