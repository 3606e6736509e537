<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.SaleCount" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>销售统计</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <pe:ExtendedGridView ID="GdvSaleCount" runat="server" DataSourceID="OdsSaleCount" AutoGenerateColumns="false" EmptyDataText="没有记录！">
            <Columns>
                <asp:BoundField DataField="ProductName" HeaderText="商品名称" />
                <asp:BoundField DataField="Unit" HeaderText="单位" />
                <asp:BoundField DataField="Amount" HeaderText="订购数量" />
                <asp:BoundField DataField="Money" HeaderText="销售金额" DataFormatString="{0:N2}" />
                <asp:BoundField DataField="DeliverAmount" HeaderText="已发货数量" />
                <asp:BoundField DataField="NoDeliverAmount" HeaderText="未发货数量" />
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsSaleCount" runat="server" TypeName="DradeZo.SiteFactory.Bll.Shop.SaleStatistics" SelectMethod="GetSaleCount">
            <SelectParameters>
                <asp:QueryStringParameter Name="infoType" QueryStringField="InfoType" DefaultValue="All" Type="String" />
                <asp:QueryStringParameter Name="searchType" QueryStringField="SearchType" DefaultValue="" Type="String" />
                <asp:QueryStringParameter Name="keyword" QueryStringField="KeyWord" DefaultValue="" Type="String" />
            </SelectParameters>
        </asp:ObjectDataSource>
    </form>
</body>
</html>
