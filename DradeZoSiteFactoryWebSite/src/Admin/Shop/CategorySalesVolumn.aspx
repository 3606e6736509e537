<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.CategorySalesVolumn" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>商品类别销售量排名</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <pe:ExtendedGridView ID="EgvCategorySalesVolumn" runat="server" DataSourceID="OdsCategorySalesVolumn" AutoGenerateColumns="false" EmptyDataText="没有数据！">
            <Columns>
                <asp:BoundField DataField="NodeName" HeaderText="商品类别" />
                <asp:BoundField DataField="Amount" HeaderText="销售数量" />
                <asp:BoundField DataField="Money" HeaderText="销售额" DataFormatString="{0:N2}" />
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsCategorySalesVolumn" runat="server" TypeName="DradeZo.SiteFactory.Bll.Shop.SaleStatistics" SelectMethod="GetCategorySalesVolumn">
            <SelectParameters>
                <asp:QueryStringParameter Name="year" QueryStringField="Year" DefaultValue="" Type="String" />
                <asp:QueryStringParameter Name="month" QueryStringField="Month" DefaultValue="" Type="String" />
            </SelectParameters>
        </asp:ObjectDataSource>
    </form>
</body>
</html>
