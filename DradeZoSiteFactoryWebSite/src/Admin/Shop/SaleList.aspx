<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.SaleListUI" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>销售明细</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <pe:ExtendedGridView ID="EgvSaleList" runat="server" DataSourceID="OdsSaleList" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
            ShowFooter="true" EmptyDataText="没有销售明细！" OnDataBound="EgvSaleList_DataBound" OnRowDataBound="EgvSaleList_RowDataBound">
            <Columns>
                <asp:BoundField DataField="OrderNum" HeaderText="订单编号" />
                <asp:BoundField DataField="ClientName" HeaderText="客户名称" />
                <asp:BoundField DataField="UserName" HeaderText="用户名" />
                <asp:BoundField DataField="InputTime" HeaderText="下单时间" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="ProductName" HeaderText="商品名称" />
                <asp:BoundField DataField="Unit" HeaderText="单位" />
                <asp:BoundField DataField="Amount" HeaderText="数量" />
                <asp:BoundField DataField="Price" HeaderText="原价" DataFormatString="{0:N2}" />
                <asp:BoundField DataField="TruePrice" HeaderText="实价" DataFormatString="{0:N2}" />
                <asp:BoundField DataField="SubTotal" HeaderText="金额" DataFormatString="{0:N2}" />
                <asp:BoundField DataField="PresentExp" HeaderText="积分" />
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsSaleList" runat="server" TypeName="DradeZo.SiteFactory.Bll.Shop.SaleList" SelectMethod="GetSaleList"
            SelectCountMethod="GetTotalOfSaleList" EnablePaging="true" StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
            <SelectParameters>
                <asp:QueryStringParameter Name="searchType" QueryStringField="SearchType" Type="Int32" DefaultValue="0" />
                <asp:QueryStringParameter Name="saleStatus" QueryStringField="SaleStatus" Type="Int32" DefaultValue="0" />
                <asp:QueryStringParameter Name="keyword" QueryStringField="KeyWord" DefaultValue="" />
            </SelectParameters>
        </asp:ObjectDataSource>
    </form>
</body>
</html>
