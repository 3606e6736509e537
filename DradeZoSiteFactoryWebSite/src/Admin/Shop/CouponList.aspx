<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.CouponList" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>优惠券管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <pec:ExtendedLiteral ID="LblAll" runat="server" Visible="false" /><pec:ExtendedLiteral ID="LblUnUse" runat="server" Visible="false" /><pec:ExtendedLiteral ID="LblUse" runat="server" Visible="false" />
        <ul>
            <li <%= LblAll.Text %>><asp:LinkButton ID="LinkAll" runat="server" CommandArgument="0" OnClick="ShowBookmarks">所有优惠券</asp:LinkButton></li>
            <li <%= LblUnUse.Text %>><asp:LinkButton ID="LinkUnUse" runat="server" CommandArgument="1" OnClick="ShowBookmarks">未使用的优惠券</asp:LinkButton></li>
            <li <%= LblUse.Text %>><asp:LinkButton ID="LinkUse" runat="server" CommandArgument="2" OnClick="ShowBookmarks">已使用的优惠券</asp:LinkButton></li>
        </ul>
        <pe:ExtendedGridView ID="EgvCoupon" runat="server" DataSourceID="OdsCoupon" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
            EmptyDataText="没有优惠券！" OnRowDataBound="EgvCoupon_RowDataBound">
            <Columns>
                <asp:TemplateField HeaderText="优惠券号码" />
                <asp:TemplateField HeaderText="优惠券名称" />
                <asp:TemplateField HeaderText="面值" />
                <asp:TemplateField HeaderText="会员" />
                <asp:TemplateField HeaderText="已用/可用次数" />
                <asp:TemplateField HeaderText="使用截止日期" />
            </Columns>
        </pe:ExtendedGridView>
        <asp:HiddenField ID="HdnType" runat="server" Value="0" />
        <asp:ObjectDataSource ID="OdsCoupon" runat="server" TypeName="DradeZo.SiteFactory.Bll.Shop.Coupon" SelectMethod="GetAllDetailList"
            SelectCountMethod="GetTotalOfAllDetail" EnablePaging="true" StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
            <SelectParameters>
                <asp:ControlParameter Name="searchType" ControlID="HdnType" PropertyName="Value" DefaultValue="0" Type="Int32" />
                <asp:Parameter Name="keyword" DefaultValue="" Type="String" ConvertEmptyStringToNull="false" />
                <asp:Parameter Name="userId" DefaultValue="0" Type="Int32" />
                <asp:QueryStringParameter Name="couponId" QueryStringField="CouponID" DefaultValue="0" Type="Int32" />
            </SelectParameters>
        </asp:ObjectDataSource>
    </form>
</body>
</html>
