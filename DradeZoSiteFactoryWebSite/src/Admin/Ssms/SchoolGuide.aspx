<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.SchoolGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>学校管理系统</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:XLoadTree ID="XLoadNodeTree" runat="server" />
        <div id="menudata"></div>
    </form>
</body>
</html>
