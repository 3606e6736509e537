<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.MoneyPayment" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>现金支付订单</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <table>
            <tr><td>客户名称：</td><td><asp:Label ID="LblClientName" runat="server" /><asp:HiddenField ID="HdnClientId" runat="server" /></td></tr>
            <tr><td>会员名：</td><td><asp:Label ID="LblUserName" runat="server" /></td></tr>
            <tr><td>订单编号：</td><td><asp:Label ID="LblOrderNum" runat="server" /><asp:HiddenField ID="HdnOrderId" runat="server" /></td></tr>
            <tr><td>订单金额：</td><td><asp:Label ID="LblMoneyTotal" runat="server" /></td></tr>
            <tr><td>已收款：</td><td><asp:Label ID="LblMoneyReceipt" runat="server" /></td></tr>
            <tr><td>收款日期：</td><td><pe:DatePicker ID="DpkPaymentDate" runat="server" />
                <pe:RequiredFieldValidator ID="ValrPaymentDate" runat="server" ControlToValidate="DpkPaymentDate" Display="Dynamic" ErrorMessage="请填写收款日期！" />
                <pe:RegexValidator ID="VdateRemittanceDate" runat="server" ControlToValidate="DpkPaymentDate" ValidateType="Date" Display="Dynamic" ErrorMessage="日期不正确！" /></td></tr>
            <tr><td>收款金额：</td><td><asp:TextBox ID="TxtMoney" runat="server" />元
                <pe:RequiredFieldValidator ID="ValrMoney" runat="server" ControlToValidate="TxtMoney" Display="Dynamic" ErrorMessage="请填写收款金额！" />
                <pe:RegexValidator ID="VmoneyMoney" runat="server" ControlToValidate="TxtMoney" ValidateType="Money" Display="Dynamic" ErrorMessage="金额不正确！" /></td></tr>
            <tr><td>赠送：</td><td><asp:CheckBox ID="ChkPoint" runat="server" Text="赠送" /><asp:TextBox ID="TxtPoint" runat="server" Columns="6" /><pec:ShowPointName ID="ShowPointName1" runat="server" />
                （每次赠送<pec:ShowPointName ID="ShowPointName2" runat="server" />）
                <asp:RegularExpressionValidator ID="ValrPoint" runat="server" ControlToValidate="TxtPoint" ValidationExpression="^\d*$" Display="Dynamic" ErrorMessage="请填写整数！" /></td></tr>
            <tr><td>备注：</td><td><asp:TextBox ID="TxtRemark" runat="server" TextMode="MultiLine" Rows="3" Columns="40" /></td></tr>
        </table>
        <asp:HiddenField ID="HdnAdminName" runat="server" />
        <p><pec:ExtendedButton ID="BtnAddPayment" runat="server" Text="保存" OnClick="BtnAddPayment_Click" />
            <asp:Button ID="BtnReturn" runat="server" Text="返回" CausesValidation="false" OnClick="BtnReturn_Click" /></p>
    </form>
</body>
</html>
