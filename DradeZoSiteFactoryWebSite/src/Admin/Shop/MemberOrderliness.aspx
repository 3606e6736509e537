<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.MemberOrderliness" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>会员购物清单</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <h3><asp:Label ID="LblTitle" runat="server" /></h3>
        <pe:ExtendedGridView ID="EgvMemberOrderliness" runat="server" DataSourceID="OdsMemberOrderliness" AutoGenerateColumns="false" EmptyDataText="没有购物记录！">
            <Columns>
                <asp:BoundField DataField="OrderNum" HeaderText="订单编号" />
                <asp:BoundField DataField="InputTime" HeaderText="下单时间" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="ProductName" HeaderText="商品名称" />
                <asp:BoundField DataField="Unit" HeaderText="单位" />
                <asp:BoundField DataField="Amount" HeaderText="数量" />
                <asp:BoundField DataField="TruePrice" HeaderText="实价" DataFormatString="{0:N2}" />
                <asp:BoundField DataField="SubTotal" HeaderText="金额" DataFormatString="{0:N2}" />
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsMemberOrderliness" runat="server" TypeName="DradeZo.SiteFactory.Bll.Shop.SaleStatistics" SelectMethod="GetMemberOrderliness">
            <SelectParameters>
                <asp:QueryStringParameter Name="userName" QueryStringField="UserName" DefaultValue="" Type="String" />
                <asp:QueryStringParameter Name="year" QueryStringField="Year" DefaultValue="" Type="String" />
                <asp:QueryStringParameter Name="month" QueryStringField="Month" DefaultValue="" Type="String" />
            </SelectParameters>
        </asp:ObjectDataSource>
    </form>
</body>
</html>
