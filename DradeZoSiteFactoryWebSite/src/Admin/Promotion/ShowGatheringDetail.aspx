<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Promotion.ShowGatheringDetail" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>提款申请详情</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <p>状态：<pec:ExtendedLabel ID="ELblState" runat="server" /></p>
        <p>会员名：<pec:ExtendedLabel ID="ELblUserName" runat="server" /></p>
        <p>申请时间：<pec:ExtendedLabel ID="ELblTime" runat="server" /></p>
        <p>申请金额：<pec:ExtendedLabel ID="ELblAmount" runat="server" />元</p>
        <p>当前余额：<pec:ExtendedLabel ID="ELbBalance" runat="server" />元</p>
        <p>实际支付金额：<pec:ExtendedLabel ID="ELbActuallyAmount" runat="server" />元</p>
        <p>审批人：<pec:ExtendedLabel ID="ELbApprovalHuman" runat="server" /></p>
        <p>审批时间：<pec:ExtendedLabel ID="ELbProcessingTime" runat="server" /></p>
        <p>汇款人：<pec:ExtendedLabel ID="ELbSender" runat="server" /></p>
        <p>汇款时间：<pec:ExtendedLabel ID="ELbRemittancesTime" runat="server" /></p>
        <p>银行：<pec:ExtendedLabel ID="ELblBankName" runat="server" /></p>
        <p>开户行：<pec:ExtendedLabel ID="ELblOpeningBank" runat="server" /></p>
        <p>户名：<pec:ExtendedLabel ID="ELblHolderName" runat="server" /></p>
        <p>银行帐号：<pec:ExtendedLabel ID="ELblAccount" runat="server" /></p>
        <p>卡号：<pec:ExtendedLabel ID="ELblCardNum" runat="server" /></p>
        <p>备注：<pec:ExtendedLabel ID="ELblRemark" runat="server" /></p>
    </form>
</body>
</html>
