<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.SsmsTree" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>年级</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:XLoadTree ID="XLoadNodeTree" runat="server" />
    </form>
</body>
</html>
