<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.User.Shop.FavoriteProduct" %>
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
        <h3><asp:Localize ID="LocalizePageTitle" runat="server" Text="我收藏的商品" /></h3>
        <pe:ExtendedGridView ID="EgvFavorite" runat="server" DataSourceID="OdsFavorite" AutoGenerateColumns="false" AutoGenerateCheckBoxColumn="true"
            DataKeyNames="GeneralId" EmptyDataText="没有收藏的商品！">
            <Columns>
                <asp:HyperLinkField HeaderText="商品名称" DataTextField="Title" DataNavigateUrlFields="GeneralId" DataNavigateUrlFormatString="~/Item/{0}.aspx" />
                <asp:HyperLinkField HeaderText="操作" Text="取消收藏" DataNavigateUrlFields="GeneralId" DataNavigateUrlFormatString="FavoriteProduct.aspx?Action=Delete&amp;Id={0}" />
            </Columns>
        </pe:ExtendedGridView>
        <p><asp:Localize ID="Localize3" runat="server" Text="选中的商品：" />
            <asp:Button ID="BtnBatchDelete" runat="server" Text="取消收藏" OnClick="BtnBatchDelete_Click" />
            <asp:Button ID="BtnAddShoppingCart" runat="server" Text="放入购物车" OnClick="BtnAddShoppingCart_Click" /></p>
        <asp:ObjectDataSource ID="OdsFavorite" runat="server" TypeName="DradeZo.SiteFactory.Bll.Accessories.Favorite" SelectMethod="GetFavoriteList">
            <SelectParameters>
                <asp:Parameter Name="userId" Type="Int32" DefaultValue="0" />
            </SelectParameters>
        </asp:ObjectDataSource>
    </form>
</body>
</html>
