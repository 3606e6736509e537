<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.User.Shop.BuyList" %>
<%@ Register TagPrefix="uc" TagName="UserAccordionNavigation" Src="~/Controls/UserAccordionNavigation.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <uc:UserAccordionNavigation ID="UserAccordionNavigation" runat="server" />
        <pe:ExtendedSiteMapPath ID="YourPosition" runat="server" />
        <h3><asp:Localize ID="LocalizePageTitle" runat="server" Text="我买过的商品" /></h3>
        <asp:HiddenField ID="HdnUserName" runat="server" />
        <pe:ExtendedGridView ID="GdvProductList" runat="server" DataSourceID="OdsProductList" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
            EmptyDataText="没有买过的商品！" OnRowDataBound="GdvProductList_RowDataBound">
            <Columns>
                <asp:TemplateField HeaderText="图片"><ItemTemplate><pec:ExtendedImage ID="extendedImage" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:BoundField HeaderText="商品名称" DataField="ProductName" />
                <asp:TemplateField HeaderText="市场价"><ItemTemplate><asp:Label ID="LblProductPrice" runat="server" /></ItemTemplate></asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsProductList" runat="server" TypeName="DradeZo.SiteFactory.Bll.Shop.Product" SelectMethod="GetBuyListByUserName">
            <SelectParameters>
                <asp:ControlParameter Name="userName" ControlID="HdnUserName" PropertyName="Value" Type="String" />
            </SelectParameters>
        </asp:ObjectDataSource>
    </form>
</body>
</html>
