<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Promotion.RemittancesConfirmed" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>确认汇款</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <p>会员名：<pec:ExtendedLabel ID="ELblUserName" runat="server" /></p>
        <p>申请时间：<pec:ExtendedLabel ID="ELblTime" runat="server" /></p>
        <p>申请金额：<pec:ExtendedLabel ID="ELblAmount" runat="server" />元</p>
        <p>当前余额：<pec:ExtendedLabel ID="ELbBalance" runat="server" />元</p>
        <p>实际支付金额：<pec:ExtendedLabel ID="ELbActuallyAmount" runat="server" />元</p>
        <p>银行：<pec:ExtendedLabel ID="ELblBankName" runat="server" /></p>
        <p>开户行：<pec:ExtendedLabel ID="ELblOpeningBank" runat="server" /></p>
        <p>户名：<pec:ExtendedLabel ID="ELblHolderName" runat="server" /></p>
        <p>银行帐号：<pec:ExtendedLabel ID="ELblAccount" runat="server" /></p>
        <p>卡号：<pec:ExtendedLabel ID="ELblCardNum" runat="server" /></p>
        <p><asp:Button ID="BtnUpdate" runat="server" Text="确认已汇款" OnClick="BtnUpdate_Click" /></p>
    </form>
</body>
</html>
