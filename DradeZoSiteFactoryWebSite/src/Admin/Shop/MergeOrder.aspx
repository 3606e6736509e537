<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.MergeOrder" %>
<%@ Register TagPrefix="uc" TagName="MergeOrder" Src="~/Controls/MergeOrder.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>合并订单</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="SmgeRegion" runat="server" />
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <uc:MergeOrder ID="MergeOrder1" runat="server" />
    </form>
</body>
</html>
