<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Shop.ShoppingSuccess" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>订单提交成功</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Localize ID="Localize2" runat="server" Text="您的订单已提交成功！" /></h3>
        <p><asp:Localize ID="Localize3" runat="server" Text="订单编号：" /><asp:Label ID="LblOrderNum" runat="server" />
            <asp:Localize ID="Localize4" runat="server" Text="订单金额：" /><asp:Label ID="LblTotolMoney" runat="server" /><asp:Localize ID="Localize5" runat="server" Text="元" /></p>
        <asp:PlaceHolder ID="PlhCoupon" runat="server" Visible="false">
            <p><asp:Localize ID="Localize6" runat="server" Text="使用优惠券：" /><asp:Localize ID="Localize14" runat="server" Text="券号" />
                <asp:TextBox ID="TxtCouponNum" runat="server" />
                <asp:RequiredFieldValidator ID="ValrCoupon" runat="server" ControlToValidate="TxtCouponNum" ValidationGroup="Coupon" Display="Dynamic" ErrorMessage="请输入优惠券号！" />
                <asp:Button ID="BtnCoupon" runat="server" Text="使用" ValidationGroup="Coupon" OnClick="BtnCoupon_Click" />
                <asp:Label ID="LblUseCouponMsg" runat="server" ForeColor="Red" />
                <asp:LinkButton ID="LbtnCancelCoupon" runat="server" Visible="false" CausesValidation="false" Text="取消使用" OnClick="LbtnCancelCoupon_Click" /></p>
            <asp:HiddenField ID="HdnCouponID" runat="server" />
            <asp:HiddenField ID="HdnCouponNum" runat="server" />
        </asp:PlaceHolder>
        <p><asp:Localize ID="Localize7" runat="server" Text="" />
            <asp:Button ID="BtnReturn" runat="server" CausesValidation="false" Text="继续购物" OnClick="BtnReturn_Click" />
            <asp:Button ID="BtnPayByOnline" runat="server" Visible="false" CausesValidation="false" Text="在线支付" OnClick="BtnPayByOnline_Click" />
            <asp:Button ID="BtnPayByBalance" runat="server" Visible="false" CausesValidation="false" Text="使用余额支付" OnClick="BtnPayByBalance_Click" />
            <asp:Button ID="BtnShowOrder" runat="server" CausesValidation="false" Text="查看订单" OnClick="BtnShowOrder_Click" />
            <asp:Button ID="BtnGotoUserCenter" runat="server" CausesValidation="false" Text="会员中心" OnClick="BtnGotoUserCenter_Click" /></p>
        <asp:HiddenField ID="HdnContacterName" runat="server" />
        <asp:HiddenField ID="HdnOrderNum" runat="server" />
    </form>
</body>
</html>
