<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.MemberExpenditureGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>会员消费排行</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a href="MemberExpenditure.aspx" target="main_right">会员消费排行</a></li>
        </ul>
    </form>
</body>
</html>
