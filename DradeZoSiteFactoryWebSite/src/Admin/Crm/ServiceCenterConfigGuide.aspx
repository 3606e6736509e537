<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ServiceCenterConfigGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>客户服务中心设置</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a href="ServiceCenterConfig.aspx" target="main_right">参数设置</a></li>
        </ul>
    </form>
</body>
</html>
