<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.TotalSale" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>销售统计</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <p>从 <pe:DatePicker ID="DpkBeginDate" runat="server" /> 到 <pe:DatePicker ID="DpkEndDate" runat="server" />
            <asp:Button ID="BtnSearch" runat="server" Text="统计" OnClick="BtnSearch_Click" /></p>
        <table>
            <tr><th>平均每笔订单金额</th><td>销售总额 <asp:Label ID="LblTotalMoney" runat="server" /> ÷ 订单总数 <asp:Label ID="LblTotalOrder" runat="server" />
                = <asp:Label ID="LblAverageMoneyByTotalOrder" runat="server" /></td></tr>
            <tr><th>平均每次点击金额</th><td>销售总额 <asp:Label ID="LblTotalMoney1" runat="server" /> ÷ 商品点击总数 <asp:Label ID="LblTotalHits" runat="server" />
                = <asp:Label ID="LblAverageMoneyByTotalHits" runat="server" /></td></tr>
            <tr><th>点击订购率</th><td>订单总数 <asp:Label ID="LblTotalOrder1" runat="server" /> ÷ 商品点击总数 <asp:Label ID="LblTotalHits2" runat="server" />
                = <asp:Label ID="LblAverageOrderByHits" runat="server" /></td></tr>
            <tr><th>会员购买率</th><td>有订单的会员数 <asp:Label ID="LblHaveOrderOfMember" runat="server" /> ÷ 会员总数 <asp:Label ID="LblTotalMember" runat="server" />
                = <asp:Label ID="LblAverageHaveOrderByMember" runat="server" /></td></tr>
            <tr><th>每会员订单数</th><td>订单总数 <asp:Label ID="LblTotalOrder2" runat="server" /> ÷ 会员总数 <asp:Label ID="LblTotalMember1" runat="server" />
                = <asp:Label ID="LblAverageOrderOfMember" runat="server" /></td></tr>
        </table>
    </form>
</body>
</html>
