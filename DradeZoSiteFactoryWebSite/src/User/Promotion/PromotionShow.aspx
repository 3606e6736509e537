<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.User.Promotion.PromotionShow" %>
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
        <h3><asp:Literal ID="Literal2" runat="server" Text="推广代码" /></h3>
        <p><pec:ExtendedImage ID="extendedImage" runat="server" /> <pec:ExtendedLiteral ID="LitTitle" runat="server" /><pec:ExtendedLiteral ID="LitShowProduct" runat="server" /></p>
        <p><pec:ExtendedLiteral ID="LitShowInfo" runat="server" /></p>
        <p><asp:Literal ID="Literal1" runat="server" Text="把下面的推广链接发给朋友，朋友从链接进入并购买该商品后，您可得到相应佣金。" /></p>
        <p><asp:Literal ID="Literal3" runat="server" Text="推广链接：" /></p>
        <p><textarea id="getCode" cols="80" rows="2" readonly="readonly"><pec:ExtendedLiteral ID="LitGetCode" runat="server" /></textarea></p>
        <p><pec:ExtendedLiteral ID="LitBtn" runat="server" /> <asp:Literal ID="Literal4" runat="server" Text="复制后粘贴到网页、论坛或即时通讯软件中即可。" /></p>
    </form>
</body>
</html>
