<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.User.Shop.OrderModify" %>
<%@ Register TagPrefix="uc" TagName="UserAccordionNavigation" Src="~/Controls/UserAccordionNavigation.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>修改订单</title>
</head>
<body>
    <form id="form1" runat="server">
        <uc:UserAccordionNavigation ID="UserAccordionNavigation" runat="server" />
        <pe:ExtendedSiteMapPath ID="YourPosition" runat="server" />
        <table>
            <tr><td>订单编号：</td><td><asp:Label ID="LblOrderNum" runat="server" /></td><td>客户名称：</td><td><asp:Label ID="LblClientName" runat="server" /></td></tr>
            <tr><td>会员名：</td><td><asp:Label ID="LblUserName" runat="server" /></td><td>下单时间：</td><td><asp:Label ID="LblInputTime" runat="server" /></td></tr>
            <tr><td>需要发票：</td><td><asp:Label ID="LblNeedInvoice" runat="server" /></td><td>已开发票：</td><td><asp:Label ID="LblInvoiced" runat="server" /></td></tr>
            <tr><td>订单状态：</td><td><pec:ExtendedLabel ID="LblStatus" runat="server" /></td><td>付款状态：</td><td><pec:ExtendedLabel ID="LblMoneyTotal" runat="server" /></td></tr>
            <tr><td>物流状态：</td><td colspan="3"><pec:ExtendedLabel ID="LblDeliverStatus" runat="server" /></td></tr>
            <tr><td>收货人姓名：</td><td colspan="3"><asp:TextBox ID="TxtContacterName" runat="server" />
                <pe:RequiredFieldValidator ID="ValrContacterName" runat="server" ControlToValidate="TxtContacterName" Display="Dynamic" ErrorMessage="收货人姓名不能为空！" /></td></tr>
            <tr><td>联系电话：</td><td colspan="3"><asp:TextBox ID="TxtPhone" runat="server" />
                <pe:RegexValidator ID="VtelPhone" runat="server" ControlToValidate="TxtPhone" ValidateType="Telephone" Display="Dynamic" ErrorMessage="电话号码格式不正确！" />
                <asp:CustomValidator ID="ValxPhone" runat="server" Display="Dynamic" /></td></tr>
            <tr><td>收货地址：</td><td colspan="3"><asp:TextBox ID="TxtAddress" runat="server" />
                <pe:RequiredFieldValidator ID="ValrAddress" runat="server" ControlToValidate="TxtAddress" Display="Dynamic" ErrorMessage="收货地址不能为空！" /></td></tr>
            <tr><td>邮政编码：</td><td colspan="3"><asp:TextBox ID="TxtZipCode" runat="server" />
                <pe:RequiredFieldValidator ID="ValrZipCode" runat="server" ControlToValidate="TxtZipCode" Display="Dynamic" ErrorMessage="邮政编码不能为空！" />
                <pe:RegexValidator ID="VzipZipCode" runat="server" ControlToValidate="TxtZipCode" ValidateType="ZipCode" Display="Dynamic" ErrorMessage="邮政编码格式不正确！" /></td></tr>
            <tr><td>电子邮件：</td><td colspan="3"><asp:TextBox ID="TxtEmail" runat="server" />
                <pe:RequiredFieldValidator ID="ValrEmail" runat="server" ControlToValidate="TxtEmail" Display="Dynamic" ErrorMessage="电子邮件不能为空！" />
                <pe:RegexValidator ID="VmailEmail" runat="server" ControlToValidate="TxtEmail" ValidateType="Email" Display="Dynamic" ErrorMessage="电子邮件格式不正确！" /></td></tr>
            <tr><td>手机：</td><td colspan="3"><asp:TextBox ID="TxtMobile" runat="server" />
                <pe:RegexValidator ID="VmblMobile" runat="server" ControlToValidate="TxtMobile" ValidateType="Mobile" Display="Dynamic" ErrorMessage="手机号码格式不正确！" /></td></tr>
            <tr><td>送货方式：</td><td colspan="3"><asp:DropDownList ID="DropDeliverType" runat="server" DataTextField="TypeName" DataValueField="TypeId" /></td></tr>
            <tr><td>开始服务日期：</td><td colspan="3"><pe:DatePicker ID="DpkBeginDate" runat="server" />
                <pe:RegexValidator ID="VdateBeginDate" runat="server" ControlToValidate="DpkBeginDate" ValidateType="Date" Display="Dynamic" ErrorMessage="日期格式不正确！" /></td></tr>
            <tr><td>付款方式：</td><td colspan="3"><asp:DropDownList ID="DropPaymentType" runat="server" DataTextField="TypeName" DataValueField="TypeId" /></td></tr>
        </table>
        <p><asp:Button ID="BtnOrderModify" runat="server" Text="保存修改" OnClick="BtnOrderModify_Click" />
            <asp:Button ID="BtnReturn" runat="server" CausesValidation="false" Text="返回" OnClick="BtnReturn_Click" /></p>
        <asp:HiddenField ID="HdnOrderId" runat="server" />
        <asp:HiddenField ID="HdnState" runat="server" />
        <asp:HiddenField ID="HdnMoneyTotal" runat="server" />
        <asp:HiddenField ID="HdnMoneyGoods" runat="server" />
        <asp:HiddenField ID="HdnDiscountPayment" runat="server" />
        <asp:HiddenField ID="HdnCouponID" runat="server" />
    </form>
</body>
</html>
