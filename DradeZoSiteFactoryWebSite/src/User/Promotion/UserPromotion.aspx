<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.User.Promotion.UserPromotion" %>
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
        <h3><asp:Literal ID="Literal1" runat="server" Text="推广注册链接" /></h3>
        <p><asp:Literal ID="Literal3" runat="server" Text="把下面的链接发给朋友，朋友通过它注册成为会员后，您即得到注册佣金。" /></p>
        <p><textarea id="getCode" rows="2" cols="80" readonly="readonly"><pec:ExtendedLiteral ID="LitGetCode" runat="server" HtmlEncode="true" /></textarea></p>
        <p><pec:ExtendedLiteral ID="LitBtn" runat="server" /><asp:Literal ID="Literal4" runat="server" Text="" /></p>
        <asp:Literal ID="Literal2" runat="server" Text="" />
    </form>
</body>
</html>
