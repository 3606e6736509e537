<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.InvoiceAdd" %>
<%@ Register TagPrefix="uc" TagName="SendMessageOfOrder" Src="~/Controls/Shop/SendMessageOfOrder.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>开发票</title>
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
            <tr><td>开票日期：</td><td><pe:DatePicker ID="DpkInvoiceDate" runat="server" />
                <pe:RequiredFieldValidator ID="ValrInvoiceDate" runat="server" ControlToValidate="DpkInvoiceDate" Display="Dynamic" ErrorMessage="请填写开票日期！" />
                <pe:RegexValidator ID="VdateInvoiceDate" runat="server" ControlToValidate="DpkInvoiceDate" ValidateType="Date" Display="Dynamic" ErrorMessage="日期不正确！" /></td></tr>
            <tr><td>发票类型：</td><td><asp:DropDownList ID="DropInvoiceType" runat="server">
                <asp:ListItem Value="0">地税普通发票</asp:ListItem><asp:ListItem Value="1">国税普通发票</asp:ListItem><asp:ListItem Value="2">增值税发票</asp:ListItem></asp:DropDownList></td></tr>
            <tr><td>发票号码：</td><td><asp:TextBox ID="TxtInvoiceNum" runat="server" /></td></tr>
            <tr><td>发票抬头：</td><td><asp:TextBox ID="TxtInvoiceTitle" runat="server" Columns="50" /></td></tr>
            <tr><td>发票内容：</td><td><asp:TextBox ID="TxtInvoiceContent" runat="server" TextMode="MultiLine" Rows="3" Columns="50" /></td></tr>
            <tr><td>发票金额：</td><td><asp:TextBox ID="TxtTotalMoney" runat="server" />元
                <pe:RequiredFieldValidator ID="ValrTotalMoney" runat="server" ControlToValidate="TxtTotalMoney" Display="Dynamic" ErrorMessage="请填写发票金额！" />
                <pe:RegexValidator ID="VmoneyTotalMoney" runat="server" ControlToValidate="TxtTotalMoney" ValidateType="Money" Display="Dynamic" ErrorMessage="金额不正确！" /></td></tr>
            <tr><td>开票人：</td><td><asp:TextBox ID="TxtDrawer" runat="server" /></td></tr>
            <tr><td>内部记录：</td><td><asp:TextBox ID="TxtMemo" runat="server" Columns="50" /></td></tr>
            <tr><td>通知：</td><td><uc:SendMessageOfOrder ID="SendMessageOfOrder1" runat="server" /></td></tr>
        </table>
        <asp:HiddenField ID="HdnAdminName" runat="server" />
        <p><pec:ExtendedButton ID="BtnSaveInvoice" runat="server" Text="保存" OnClick="BtnSaveInvoice_Click" />
            <asp:Button ID="BtnReturn" runat="server" Text="返回" CausesValidation="false" OnClick="BtnReturn_Click" /></p>
    </form>
</body>
</html>
