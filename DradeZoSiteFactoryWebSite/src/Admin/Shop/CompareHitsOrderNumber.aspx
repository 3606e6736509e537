<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.CompareHitsOrderNumber" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>点击数与订单数对比</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <pe:ExtendedGridView ID="EgvCompareHitsOrderNumber" runat="server" DataSourceID="OdsCompareHitsOrderNumber" AutoGenerateColumns="false" EmptyDataText="没有数据！">
            <Columns>
                <asp:BoundField DataField="ProductName" HeaderText="商品名称" />
                <asp:BoundField DataField="Hits" HeaderText="点击数" />
                <asp:BoundField DataField="OrderNumber" HeaderText="订单数" />
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsCompareHitsOrderNumber" runat="server" TypeName="DradeZo.SiteFactory.Bll.Shop.SaleStatistics" SelectMethod="GetCompareHitsOrderNumber">
        </asp:ObjectDataSource>
    </form>
</body>
</html>
