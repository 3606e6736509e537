<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.RefundUI" %>
<%@ Register TagPrefix="uc" TagName="SendMessageOfOrder" Src="~/Controls/Shop/SendMessageOfOrder.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>订单退款</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="SmgeRefund" runat="server" />
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <table>
            <tr><td>客户名称：</td><td><asp:Label ID="LblClientName" runat="server" /><asp:HiddenField ID="HdnClientId" runat="server" /></td></tr>
            <tr><td>会员名：</td><td><asp:Label ID="LblUserName" runat="server" /></td></tr>
            <tr><td>订单编号：</td><td><asp:Label ID="LblOrderNum" runat="server" /><asp:HiddenField ID="HdnOrderId" runat="server" /></td></tr>
            <tr><td>订单金额：</td><td><asp:Label ID="LblMoneyTotal" runat="server" /></td></tr>
            <tr><td>已付款：</td><td><asp:Label ID="LblMoneyReceipt" runat="server" /></td></tr>
            <tr><td>退款日期：</td><td><pe:DatePicker ID="DpkRefundDate" runat="server" />
                <pe:RequiredFieldValidator ID="ValrRefundDate" runat="server" ControlToValidate="DpkRefundDate" Display="Dynamic" ErrorMessage="请填写退款日期！" />
                <pe:RegexValidator ID="VdateRefundDate" runat="server" ControlToValidate="DpkRefundDate" ValidateType="Date" Display="Dynamic" ErrorMessage="日期不正确！" /></td></tr>
            <tr><td>手续费：</td><td><asp:UpdatePanel ID="UpnHandlingCharge" runat="server" RenderMode="Inline"><ContentTemplate>
                <asp:TextBox ID="TxtHandlingCharge" runat="server" Text="0" AutoPostBack="true" OnTextChanged="TxtHandlingCharge_TextChanged" />元</ContentTemplate></asp:UpdatePanel>
                <pe:RegexValidator ID="VHandlingCharge" runat="server" ControlToValidate="TxtHandlingCharge" ValidateType="Money" Display="Dynamic" ErrorMessage="金额不正确！" /></td></tr>
            <tr><td>退款金额：</td><td><asp:UpdatePanel ID="UpnMoney" runat="server" RenderMode="Inline"><ContentTemplate><asp:TextBox ID="TxtMoney" runat="server" />元</ContentTemplate></asp:UpdatePanel>
                <pe:RequiredFieldValidator ID="ValrMoney" runat="server" ControlToValidate="TxtMoney" Display="Dynamic" ErrorMessage="请填写退款金额！" />
                <pe:RegexValidator ID="VmoneyMoney" runat="server" ControlToValidate="TxtMoney" ValidateType="Money" Display="Dynamic" ErrorMessage="金额不正确！" /></td></tr>
            <tr><td>退款方式：</td><td><asp:UpdatePanel ID="UpdatePanel1" runat="server" RenderMode="Inline"><ContentTemplate>
                <asp:RadioButtonList ID="RadlRefundType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" AutoPostBack="true" OnSelectedIndexChanged="RadlRefundType_SelectedIndexChanged">
                    <asp:ListItem Value="1" Selected="True">退到会员的资金余额</asp:ListItem>
                    <asp:ListItem Value="2">其他方式</asp:ListItem>
                </asp:RadioButtonList></ContentTemplate></asp:UpdatePanel></td></tr>
            <tr><td>备注：</td><td><asp:UpdatePanel ID="UpnlLimitNum" runat="server" RenderMode="Inline"><ContentTemplate><asp:TextBox ID="TxtRemark" runat="server" Columns="50" /></ContentTemplate></asp:UpdatePanel></td></tr>
            <tr><td>通知：</td><td><uc:SendMessageOfOrder ID="SendMessageOfOrder1" runat="server" /></td></tr>
        </table>
        <asp:HiddenField ID="HdnAdminName" runat="server" />
        <p><pec:ExtendedButton ID="BtnSaveRefund" runat="server" Text="保存" OnClick="BtnSaveRefund_Click" />
            <asp:Button ID="BtnReturn" runat="server" Text="返回" CausesValidation="false" OnClick="BtnReturn_Click" /></p>
    </form>
</body>
</html>
