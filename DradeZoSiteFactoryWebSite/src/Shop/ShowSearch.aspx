<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Shop.ShowSearch" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>商品搜索结果</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Repeater ID="RptProductList" runat="server" OnItemDataBound="RptProductList_ItemDataBound">
            <HeaderTemplate><ul></HeaderTemplate>
            <ItemTemplate><li><asp:HyperLink ID="HLnkImg" runat="server" Width="120" /><asp:HyperLink ID="HlnkName" runat="server" /></li></ItemTemplate>
            <FooterTemplate></ul></FooterTemplate>
        </asp:Repeater>
        <asp:Label ID="LblMsg" runat="server" Text="没有找到符合条件的商品！" />
        <pe:AspNetPager ID="Pager" runat="server" PageSize="20" OnPageChanged="Pager_PageChanged" />
    </form>
</body>
</html>
