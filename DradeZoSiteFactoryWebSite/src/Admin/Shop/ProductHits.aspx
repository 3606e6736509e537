<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.ProductHits" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>商品点击数排名</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <pe:ExtendedGridView ID="EgvProductHits" runat="server" DataSourceID="OdsProductHits" AutoGenerateColumns="false" EmptyDataText="没有数据！">
            <Columns>
                <asp:BoundField DataField="ProductName" HeaderText="商品名称" />
                <asp:BoundField DataField="Hits" HeaderText="点击数" />
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsProductHits" runat="server" TypeName="DradeZo.SiteFactory.Bll.Shop.SaleStatistics" SelectMethod="GetProductHits">
        </asp:ObjectDataSource>
    </form>
</body>
</html>
