<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.AddressManageGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>收货地址管理</title>
</head>
<body>
    <form action="AddressManage.aspx" method="get" target="main_right">
        会员名：<input type="text" name="UserName" /> <input type="submit" value="查询收货地址" />
    </form>
</body>
</html>
