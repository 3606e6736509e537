<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Shop.UserCoupon" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>使用优惠券</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Localize ID="Localize14" runat="server" Text="优惠券号码：" /><asp:TextBox ID="TxtCouponNum" runat="server" MaxLength="50" />
        <asp:Button ID="BtnCoupon" runat="server" Text="使用" OnClick="BtnCoupon_Click" />
        <asp:Label ID="LblUseCouponMsg" runat="server" ForeColor="Red" />
    </form>
</body>
</html>
