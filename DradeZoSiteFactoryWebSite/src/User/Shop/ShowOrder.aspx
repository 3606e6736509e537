<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.User.Shop.ShowOrder" %>
<%@ Register TagPrefix="uc" TagName="UserAccordionNavigation" Src="~/Controls/UserAccordionNavigation.ascx" %>
<%@ Register TagPrefix="uc" TagName="ShowOrderDetail" Src="~/Controls/Shop/ShowOrderDetail.ascx" %>
<%@ Register TagPrefix="uc" TagName="ShowOrder" Src="~/Controls/ShowOrder.ascx" %>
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
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <uc:ShowOrderDetail ID="ShowOrderDetail1" runat="server" />
        <uc:ShowOrder ID="ShowOrder1" runat="server" />
        <p><asp:Button ID="BtnCancelOrder" runat="server" Visible="false" Text="<%$ Resources:DynamicPageResources, User_Shop_ShowOrder_BtnCancelOrder %>" OnClick="BtnCancelOrder_Click" />
            <asp:Button ID="BtnAgentPayment" runat="server" Visible="false" Text="<%$ Resources:DynamicPageResources, User_Shop_ShowOrder_BtnAgentPayment %>" OnClick="BtnAgentPayment_Click" />
            <asp:Button ID="BtnAddPayment" runat="server" Visible="false" Text="<%$ Resources:DynamicPageResources, User_Shop_ShowOrder_BtnAddPayment %>" OnClick="BtnAddPayment_Click" />
            <asp:Button ID="BtnPayOnline" runat="server" Visible="false" Text="<%$ Resources:DynamicPageResources, User_Shop_ShowOrder_BtnPayOnline %>" OnClick="BtnPayOnline_Click" />
            <asp:Button ID="BtnDownLoad" runat="server" Visible="false" Text="<%$ Resources:DynamicPageResources, User_Shop_ShowOrder_BtnDownLoad %>" OnClick="BtnDownLoad_Click" />
            <asp:Button ID="BtnGetCard" runat="server" Visible="false" Text="<%$ Resources:DynamicPageResources, User_Shop_ShowOrder_BtnGetCard %>" OnClick="BtnGetCard_Click" />
            <asp:Button ID="BtnOrderModify" runat="server" Visible="false" Text="修改订单" OnClick="BtnOrderModify_Click" />
            <asp:Button ID="BtnReceived" runat="server" Visible="false" Text="<%$ Resources:DynamicPageResources, User_Shop_ShowOrder_BtnReceived %>" OnClick="BtnReceived_Click" />
            <asp:Button ID="BtnFeedball" runat="server" Text="<%$ Resources:DynamicPageResources, User_Shop_ShowOrder_BtnFeedball %>" OnClick="BtnFeedball_Click" />
            <asp:Button ID="BtnRemitted" runat="server" Visible="false" Text="<%$ Resources:DynamicPageResources, User_Shop_ShowOrder_BtnRemitted %>" OnClick="BtnRemitted_Click" /></p>
        <asp:HiddenField ID="HdnOrderId" runat="server" />
    </form>
</body>
</html>
