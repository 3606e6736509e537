<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.MemberExpenditure" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>会员消费额排名</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <pe:ExtendedGridView ID="EgvMemberExpenditure" runat="server" DataSourceID="OdsMemberExpenditure" AutoGenerateColumns="false" EmptyDataText="没有数据！">
            <Columns>
                <asp:BoundField DataField="UserName" HeaderText="会员名" />
                <asp:BoundField DataField="OrderNumber" HeaderText="订单数" />
                <asp:BoundField DataField="Money" HeaderText="消费金额" DataFormatString="{0:N2}" />
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsMemberExpenditure" runat="server" TypeName="DradeZo.SiteFactory.Bll.Shop.SaleStatistics" SelectMethod="GetMemberExpenditure">
            <SelectParameters>
                <asp:QueryStringParameter Name="year" QueryStringField="Year" DefaultValue="" Type="String" />
                <asp:QueryStringParameter Name="month" QueryStringField="Month" DefaultValue="" Type="String" />
            </SelectParameters>
        </asp:ObjectDataSource>
    </form>
</body>
</html>
