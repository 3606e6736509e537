<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.User.Shop.ShowCreditsProductOrder" %>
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
        <p><asp:Button ID="BtnReceived" runat="server" Visible="false" Text="<%$ Resources:DynamicPageResources, User_Shop_ShowOrder_BtnReceived %>" OnClick="BtnReceived_Click" />
            <asp:Button ID="BtnFeedball" runat="server" Text="<%$ Resources:DynamicPageResources, User_Shop_ShowOrder_BtnFeedball %>" OnClick="BtnFeedball_Click" /></p>
        <asp:HiddenField ID="HdnOrderId" runat="server" />
    </form>
</body>
</html>
