<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.User.Shop.OrderFeedbackWeb" %>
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
        <h3><asp:Literal ID="LtrTitle" runat="server" Text="<%$ Resources:DynamicPageResources, User_Shop_OrderFeedback_LtrTitle %>" /></h3>
        <p><asp:Localize ID="Localize1" runat="server" Text="<%$ Resources:DynamicPageResources, User_Shop_OrderFeedback_Localize1 %>" /><asp:Label ID="LblUserName" runat="server" /></p>
        <p><asp:Localize ID="Localize11" runat="server" Text="<%$ Resources:DynamicPageResources, User_Shop_OrderFeedback_Localize11 %>" /><asp:Label ID="LblWriteTime" runat="server" /></p>
        <p><asp:Localize ID="Localize111" runat="server" Text="<%$ Resources:DynamicPageResources, User_Shop_OrderFeedback_Localize111 %>" /><asp:TextBox ID="TxtContent" runat="server" TextMode="MultiLine" />
            <pe:RequiredFieldValidator ID="ValfContent" runat="server" ControlToValidate="TxtContent" Display="Dynamic" ErrorMessage="<%$ Resources:DynamicPageResources, User_Shop_OrderFeedback_ValfContent %>" /></p>
        <p><asp:Button ID="BtnSubmit" runat="server" Text="<%$ Resources:DynamicPageResources, User_Shop_OrderFeedback_BtnSubmit %>" OnClick="BtnSubmit_Click" />
            <asp:Button ID="BtnCancel" runat="server" CausesValidation="false" Text="<%$ Resources:DynamicPageResources, User_Shop_OrderFeedback_BtnCancel %>" OnClick="BtnCancel_Click" /></p>
    </form>
</body>
</html>
