<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.ProducerGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>厂商管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a href="ProducerManage.aspx" target="main_right">所有厂商</a></li>
            <asp:Repeater ID="RptProducerTypeList" runat="server">
                <ItemTemplate>
                    <li><a href='<%# "ProducerManage.aspx?ProducerType=" + Eval("DataValueField") + "&ProducerTitle=" + Server.UrlEncode((string)Eval("DataTextField")) %>' target="main_right"><%# Eval("DataTextField") %></a></li>
                </ItemTemplate>
            </asp:Repeater>
            <li><a href="ProducerAdd.aspx" target="main_right">添加厂商</a></li>
        </ul>
    </form>
</body>
</html>
