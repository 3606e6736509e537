<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.ProducerList" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>选择厂商</title>
</head>
<body>
    <form id="form2" runat="server">
        <p>厂商名称：<input type="text" name="Producer" value="<%= HttpUtility.HtmlAttributeEncode(Request.Form["Producer"]) %>" /> <input type="submit" value="查找" />
            <pec:ExtendedButton ID="BtnAddProducer" runat="server" Text="添加厂商" OnClick="BtnAddProducer_Click" CausesValidation="false" /></p>
        <ul>
            <asp:Repeater ID="RptProducerType" runat="server">
                <ItemTemplate><li><a href='<%# "ProducerList.aspx?ProducerType=" + Eval("DataValueField") %>'><%# Eval("DataTextField") %></a></li></ItemTemplate>
            </asp:Repeater>
        </ul>
        <ul>
            <asp:Repeater ID="RepProducers" runat="server">
                <ItemTemplate><li><%# HttpUtility.HtmlEncode((string)Eval("ProducerName")) %></li></ItemTemplate>
            </asp:Repeater>
        </ul>
        <pe:AspNetPager ID="Pager" runat="server" PageSize="20" OnPageChanged="Pager_PageChanged" />
    </form>
</body>
</html>
