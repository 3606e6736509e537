<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Shop.PayOnlineUI" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>在线支付</title>
</head>
<body>
    <asp:PlaceHolder ID="form1" runat="server">
    <form action="<%= m_PayOnlineProviderUrl %>" method="post">
        <h3><asp:Localize ID="Localize1" runat="server" Text="在线支付" /></h3>
        <table>
            <tr><td><asp:Localize ID="Localize2" runat="server" Text="支付平台：" /></td><td><asp:Label ID="LblPayPlatform" runat="server" /></td></tr>
            <tr><td><asp:Localize ID="Localize3" runat="server" Text="" /><asp:Localize ID="Localize4" runat="server" Text="支付序号：" /></td><td><asp:Label ID="LblOid" runat="server" /></td></tr>
            <tr><td><asp:Localize ID="Localize5" runat="server" Text="支付金额：" /></td><td><asp:Label ID="LblPayMoney" runat="server" /></td></tr>
            <tr><td><asp:Localize ID="Localize6" runat="server" Text="手续费率：" /></td><td><asp:Label ID="LblRate" runat="server" /></td></tr>
            <tr><td><asp:Localize ID="Localize7" runat="server" Text="实际支付：" /></td><td><asp:Label ID="LblvMoney" runat="server" /></td></tr>
        </table>
        <asp:PlaceHolder ID="PlhCoupon" runat="server" Visible="false" />
        <p><asp:Localize ID="Localize8" runat="server" Text="点击下面的按钮到" /><asp:Label ID="LblPayPlatformName" runat="server" /><asp:Localize ID="Localize9" runat="server" Text="支付：" /></p>
        <pec:ExtendedLabel ID="LblHiddenValue" runat="server" /><%= m_HiddenValue %>
        <p><input type="submit" value="去支付" /><asp:Localize ID="Localize10" runat="server" Text="" /></p>
    </form>
    </asp:PlaceHolder>
</body>
</html>
