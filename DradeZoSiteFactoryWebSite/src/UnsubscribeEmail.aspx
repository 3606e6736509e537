<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.UnsubscribeEmail" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>邮件退订</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Localize ID="Localize1" runat="server" Text="请从邮件中的链接打开本页。" />
    </form>
</body>
</html>
