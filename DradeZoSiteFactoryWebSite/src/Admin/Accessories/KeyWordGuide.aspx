<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Accessories.KeyWordGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>关键字</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><pec:ExtendedAnchor ID="EahKeyWordAdd" runat="server" HRef="KeyWordManage.aspx?Action=Add" Target="main_right">添加</pec:ExtendedAnchor></li>
            <li><pec:ExtendedAnchor ID="EahKeyWordManage" runat="server" HRef="KeyWordManage.aspx" Target="main_right">管理</pec:ExtendedAnchor></li>
        </ul>
    </form>
</body>
</html>
