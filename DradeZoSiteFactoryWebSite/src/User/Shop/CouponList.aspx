<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.User.Shop.CouponList" %>
<%@ Register TagPrefix="uc" TagName="UserAccordionNavigation" Src="~/Controls/UserAccordionNavigation.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <uc:UserAccordionNavigation ID="UserCenterNavigation" runat="server" />
        <pe:ExtendedSiteMapPath ID="YourPosition" runat="server" />
        <pe:ExtendedGridView ID="EgvCoupon" runat="server" DataSourceID="OdsCoupon" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
            EmptyDataText="您还没有优惠券。" OnRowDataBound="EgvCoupon_RowDataBound">
            <Columns>
                <asp:TemplateField HeaderText="优惠券名称" />
                <asp:TemplateField HeaderText="优惠券号码" />
                <asp:TemplateField HeaderText="面值" />
                <asp:TemplateField HeaderText="已用/可用次数" />
                <asp:TemplateField HeaderText="使用截止日期" />
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsCoupon" runat="server" TypeName="DradeZo.SiteFactory.Bll.Shop.Coupon" SelectMethod="GetAllDetailList"
            SelectCountMethod="GetTotalOfAllDetail" EnablePaging="true" StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
            <SelectParameters>
                <asp:Parameter Name="searchType" DefaultValue="0" Type="Int32" />
                <asp:Parameter Name="keyword" DefaultValue="" Type="String" ConvertEmptyStringToNull="false" />
                <asp:Parameter Name="couponId" DefaultValue="0" Type="Int32" />
            </SelectParameters>
        </asp:ObjectDataSource>
    </form>
</body>
</html>
