<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.ShoppingCartDetail" %>
<%@ Register Src="~/Controls/ShoppingCartUI.ascx" TagPrefix="pe" TagName="ShoppingCart" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>购物车详细信息</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <table>
            <tr><td>购物车ID：</td><td><asp:Literal ID="LtrCartId" runat="server" /></td><td>会员：</td><td><a id="LinkUserName" runat="server"><asp:Literal ID="LtrUserName" runat="server" /></a></td></tr>
            <tr><td>更新时间：</td><td><asp:Literal ID="LtrUpdateTime" runat="server" /></td><td>真实姓名：</td><td><asp:Literal ID="LtrTrueName" runat="server" /></td></tr>
            <tr><td>联系电话：</td><td><asp:Literal ID="LtrPhone" runat="server" /></td><td>手机：</td><td><asp:Literal ID="LtrMobile" runat="server" /></td></tr>
            <tr><td>联系地址：</td><td><asp:Literal ID="LtrAddress" runat="server" /></td><td>邮编：</td><td><asp:Literal ID="LtrZopCode" runat="server" /></td></tr>
            <tr><td>电子邮件：</td><td colspan="3"><asp:Literal ID="LtrEmail" runat="server" /></td></tr>
        </table>
        <pe:ShoppingCart ID="ShoppingCart1" runat="server" />
    </form>
</body>
</html>
