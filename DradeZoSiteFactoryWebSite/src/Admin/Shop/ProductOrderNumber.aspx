<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.ProductOrderNumber" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>商品订购数量排名</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <pe:ExtendedGridView ID="EgvProductOrderNumber" runat="server" DataSourceID="OdsProductOrderNumber" AutoGenerateColumns="false" EmptyDataText="没有数据！">
            <Columns>
                <asp:BoundField DataField="ProductName" HeaderText="商品名称" />
                <asp:BoundField DataField="Amount" HeaderText="订购数量" />
                <asp:BoundField DataField="OrderNumber" HeaderText="订单数" />
                <asp:BoundField DataField="Money" HeaderText="销售额" DataFormatString="{0:N2}" />
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsProductOrderNumber" runat="server" TypeName="DradeZo.SiteFactory.Bll.Shop.SaleStatistics" SelectMethod="GetProductOrderNumber">
            <SelectParameters>
                <asp:QueryStringParameter Name="year" QueryStringField="Year" DefaultValue="" Type="String" />
                <asp:QueryStringParameter Name="month" QueryStringField="Month" DefaultValue="" Type="String" />
            </SelectParameters>
        </asp:ObjectDataSource>
    </form>
</body>
</html>
