<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.RemittanceAdd" %>
<%@ Register TagPrefix="uc" TagName="SendMessageOfOrder" Src="~/Controls/Shop/SendMessageOfOrder.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>银行汇款</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <h3><asp:Label ID="lblTitle" runat="server" Text="银行汇款" /></h3>
        <table>
            <tbody id="TbodyClient" runat="server">
                <tr><td>客户名称：</td><td><asp:Label ID="LblClientName" runat="server" /><asp:HiddenField ID="HdnClientId" runat="server" /></td></tr>
            </tbody>
            <tr><td>会员名：</td><td><asp:Label ID="LblUserName" runat="server" /></td></tr>
            <tbody id="TbodyPaymentContext" runat="server">
                <tr id="TrPaymentContext" runat="server"><td>支付的订单：</td><td>
                    <pe:ExtendedGridView ID="EgvOrders" runat="server" DataKeyNames="OrderId" AutoGenerateColumns="false" AutoGenerateCheckBoxColumn="true"
                        OnRowDataBound="EgvOrders_RowDataBound" OnDataBound="EgvOrders_DataBound">
                        <Columns>
                            <asp:BoundField DataField="OrderNum" HeaderText="订单编号" />
                            <asp:TemplateField HeaderText="订单金额"><ItemTemplate><asp:Label ID="LblMoneyTotal" runat="server" Text='<%# Eval("MoneyTotal", "{0:0.00}") %>' /></ItemTemplate></asp:TemplateField>
                            <asp:TemplateField HeaderText="已收款"><ItemTemplate><asp:Label ID="LblMoneyReceipt" runat="server" Text='<%# Eval("MoneyReceipt", "{0:0.00}") %>' /></ItemTemplate></asp:TemplateField>
                        </Columns>
                    </pe:ExtendedGridView>
                    <table id="TableCalculateMoney" runat="server" visible="false"><tr><td>汇款按选中订单的先后支付，余款打入会员的资金余额。</td></tr></table></td></tr>
            </tbody>
            <tr><td>汇款日期：</td><td><asp:TextBox ID="TxtDateAndTime" runat="server" />
                <pe:RequiredFieldValidator ID="ValrRemittanceDate" runat="server" ControlToValidate="TxtDateAndTime" Display="Dynamic" ErrorMessage="请填写汇款日期！" />
                <asp:RegularExpressionValidator ID="ValeDateAndTime" runat="server" ControlToValidate="TxtDateAndTime" ValidationExpression="^\d{4}-\d{1,2}-\d{1,2}( \d{1,2}:\d{1,2}(:\d{1,2})?)?$" Display="Dynamic" ErrorMessage="日期不正确！" /></td></tr>
            <tr><td>汇款金额：</td><td><asp:TextBox ID="TxtMoney" runat="server" />元
                <pe:RequiredFieldValidator ID="ValrMoney" runat="server" ControlToValidate="TxtMoney" Display="Dynamic" ErrorMessage="请填写汇款金额！" />
                <pe:RegexValidator ID="VmoneyMoney" runat="server" ControlToValidate="TxtMoney" ValidateType="Money" Display="Dynamic" ErrorMessage="金额不正确！" /></td></tr>
            <tbody id="TbodyOption" runat="server">
                <tr><td></td><td><asp:CheckBox ID="ChkResidualMoney" runat="server" Text="余款打入会员的资金余额" Checked="true" /></td></tr>
            </tbody>
            <tr><td>赠送：</td><td><asp:CheckBox ID="ChkPoint" runat="server" Text="赠送" /><asp:TextBox ID="TxtPoint" runat="server" Columns="6" /><pec:ShowPointName ID="ShowPointName1" runat="server" />
                （每次赠送<pec:ShowPointName ID="ShowPointName2" runat="server" />）
                <asp:RegularExpressionValidator ID="ValrPoint" runat="server" ControlToValidate="TxtPoint" ValidationExpression="^\d*$" Display="Dynamic" ErrorMessage="请填写整数！" /></td></tr>
            <tr><td>汇入银行：</td><td><asp:DropDownList ID="DropBank" runat="server" />
                <pe:RequiredFieldValidator ID="ValgBank" runat="server" ControlToValidate="DropBank" Display="Dynamic" ErrorMessage="请选择银行！" /></td></tr>
            <tr><td>备注：</td><td><asp:TextBox ID="TxtRemark" runat="server" Columns="50" /></td></tr>
            <tr><td>通知：</td><td><uc:SendMessageOfOrder ID="SendMessageOfOrder1" runat="server" /></td></tr>
        </table>
        <asp:HiddenField ID="HdnAdminName" runat="server" />
        <asp:HiddenField ID="HdnUserId" runat="server" />
        <asp:HiddenField ID="HdnReturnUrl" runat="server" />
        <asp:HiddenField ID="HdnOrderId" runat="server" />
        <p><pec:ExtendedButton ID="BtnSaveRemittance" runat="server" Text="保存" OnClick="BtnSaveRemittance_Click" />
            <asp:Button ID="BtnReturn" runat="server" Text="返回" CausesValidation="false" OnClick="BtnReturn_Click" /></p>
    </form>
</body>
</html>
