<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.User.Shop.MergeOrder" %>
<%@ Register TagPrefix="uc" TagName="UserAccordionNavigation" Src="~/Controls/UserAccordionNavigation.ascx" %>
<%@ Register TagPrefix="uc" TagName="MergeOrder" Src="~/Controls/MergeOrder.ascx" %>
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
        <asp:ScriptManager ID="SmgeRegion" runat="server" />
        <uc:MergeOrder ID="MergeOrder1" runat="server" />
    </form>
</body>
</html>
