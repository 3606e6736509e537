<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.RemindItemGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>预约提醒</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><pec:ExtendedAnchor ID="RemindItemAdd" runat="server" HRef="RemindItem.aspx" target="main_right">添加预约提醒</pec:ExtendedAnchor></li>
            <%= GetOperation() %>
        </ul>
    </form>
</body>
</html>
