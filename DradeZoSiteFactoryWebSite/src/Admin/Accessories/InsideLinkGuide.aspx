<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Accessories.InsideLinkGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>站内链接</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><pec:ExtendedAnchor ID="EahInsideLinkAdd" runat="server" HRef="InsideLinkManage.aspx?Action=Add" Target="main_right">添加</pec:ExtendedAnchor></li>
            <li><pec:ExtendedAnchor ID="EahInsideLinkManage" runat="server" HRef="InsideLinkManage.aspx" Target="main_right">管理</pec:ExtendedAnchor></li>
        </ul>
    </form>
</body>
</html>
