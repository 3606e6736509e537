<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.User.Shop.BrowseManager" %>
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
        <h3><asp:Localize ID="LocalizePageTitle" runat="server" Text="我浏览过的商品" /></h3>
        <pe:ExtendedGridView ID="GdvBrowseList" runat="server" AutoGenerateColumns="false" AutoGenerateCheckBoxColumn="true" DataKeyNames="ProductId"
            EmptyDataText="没有浏览记录！" OnRowDataBound="GdvBrowseList_RowDataBound">
            <Columns>
                <asp:TemplateField HeaderText="图片"><ItemTemplate><pec:ExtendedImage ID="extendedImage" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:BoundField HeaderText="商品名称" DataField="ProductName" />
                <asp:TemplateField HeaderText="价格"><ItemTemplate><asp:Label ID="LblProductPrice" runat="server" /></ItemTemplate></asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <p><asp:Localize ID="Localize3" runat="server" Text="选中的商品：" />
            <asp:Button ID="BtnBatchDelete" runat="server" Text="删除记录" OnClick="BtnBatchDelete_Click" />
            <asp:Button ID="BtnAddShoppingCart" runat="server" Text="放入购物车" OnClick="BtnAddShoppingCart_Click" /></p>
        <asp:HiddenField ID="HdnUserName" runat="server" />
    </form>
</body>
</html>
