<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.User.Info.CardList" %>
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
        <h3><asp:Localize ID="Localize1" runat="server" Text="<%$ Resources:DynamicPageResources, User_Info_CardList_Localize1 %>" /></h3>
        <asp:Table ID="TbCardList" runat="server" />
        <pe:ExtendedGridView ID="EgvCardList" runat="server" AutoGenerateColumns="false" EmptyDataText="没有未使用的充值卡！"
            OnRowDataBound="EgvCardList_RowDataBound" OnRowCommand="EgvCardList_RowCommand">
            <Columns>
                <asp:BoundField HeaderText="商品名称" DataField="ProductName" />
                <asp:BoundField HeaderText="卡类型" DataField="CardType" />
                <asp:BoundField HeaderText="卡号" DataField="CardNum" />
                <asp:BoundField HeaderText="密码" DataField="CardPassword" />
                <asp:BoundField HeaderText="面值" DataField="Money" />
                <asp:BoundField HeaderText="点数/有效期" DataField="Unit" />
                <asp:BoundField HeaderText="截止日期" DataField="EndDate" />
                <asp:TemplateField HeaderText="操作"><ItemTemplate>
                    <asp:LinkButton ID="lbtnSubmit" runat="server" Visible="false" CommandName="Submit" CommandArgument='<%# Eval("CardID") %>' Text="充值到我的帐户" />
                </ItemTemplate></asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <p><asp:Localize ID="Localize2" runat="server" Text="<%$ Resources:DynamicPageResources, User_Info_CardList_Localize2 %>" />
            <asp:Localize ID="Localize3" runat="server" Text="<%$ Resources:DynamicPageResources, User_Info_CardList_Localize3 %>" />
            <asp:Localize ID="Localize4" runat="server" Text="<%$ Resources:DynamicPageResources, User_Info_CardList_Localize4 %>" />
            <asp:Localize ID="Localize5" runat="server" Text="<%$ Resources:DynamicPageResources, User_Info_CardList_Localize5 %>" /></p>
    </form>
</body>
</html>
