<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Accessories.LabelGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>标签</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a href="../Template/LabelLevelAnalay.aspx" target="main_right">标签层次分析</a></li>
        </ul>
    </form>
</body>
</html>
