<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.TrademarkGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>品牌管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a href="TrademarkManage.aspx" target="main_right">所有品牌</a></li>
            <asp:Repeater ID="RptTrademarkTypeList" runat="server">
                <ItemTemplate>
                    <li><a href='<%# "TrademarkManage.aspx?TrademarkType=" + Eval("DataValueField") + "&TrademarkTitle=" + Server.UrlEncode((string)Eval("DataTextField")) %>' target="main_right"><%# Eval("DataTextField") %></a></li>
                </ItemTemplate>
            </asp:Repeater>
            <li><a href="TrademarkAdd.aspx" target="main_right">添加品牌</a></li>
        </ul>
    </form>
</body>
</html>
