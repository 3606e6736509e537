<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.User.Shop.AddPayment" %>
<%@ Register TagPrefix="uc" TagName="UserAccordionNavigation" Src="~/Controls/UserAccordionNavigation.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <uc:UserAccordionNavigation ID="UserCenterNavigation" runat="server" />
        <pe:ExtendedSiteMapPath ID="YourPosition" runat="server" />
        <h3><asp:Localize ID="Localize1" runat="server" Text="使用帐户余额支付订单" /></h3>
        <table>
            <tr><td><asp:Localize ID="Localize2" runat="server" Text="用户名：" /></td><td><asp:TextBox ID="TxtUserName" runat="server" ReadOnly="true" /></td></tr>
            <tr><td><asp:Localize ID="Localize3" runat="server" Text="客户名称：" /></td><td><asp:TextBox ID="TxtClientName" runat="server" ReadOnly="true" /></td></tr>
            <tr><td><asp:Localize ID="Localize4" runat="server" Text="资金余额：" /></td><td><asp:TextBox ID="TxtBalance" runat="server" ReadOnly="true" /></td></tr>
            <tr><td><asp:Localize ID="Localize5" runat="server" Text="可透支额度：" /></td><td><asp:TextBox ID="TxtOverdraft" runat="server" ReadOnly="true" /></td></tr>
            <tr><td colspan="2"><asp:Localize ID="Localize6" runat="server" Text="支付的订单：" /></td></tr>
            <tr><td><asp:Localize ID="Localize7" runat="server" Text="订单编号：" /></td><td><asp:TextBox ID="TxtOrderNum" runat="server" ReadOnly="true" /></td></tr>
            <tr><td><asp:Localize ID="Localize8" runat="server" Text="订单金额：" /></td><td><asp:TextBox ID="TxtMoneyTotal" runat="server" ReadOnly="true" /></td></tr>
            <tr><td><asp:Localize ID="Localize9" runat="server" Text="已付款：" /></td><td><asp:TextBox ID="TxtMoneyReceipt" runat="server" ReadOnly="true" /></td></tr>
            <tr><td><asp:Localize ID="Localize10" runat="server" Text="支付金额：" /></td>
                <td><asp:TextBox ID="TxtMoney" runat="server" /> <asp:Localize ID="Localize11" runat="server" Text="元" />
                    <pe:RegexValidator ID="Vmoney" runat="server" ControlToValidate="TxtMoney" ValidateType="Money" Display="Dynamic" ErrorMessage="<%$ Resources:DynamicPageResources, User_Shop_AddPayment_Vmoney %>" />
                    <asp:Localize ID="Localize12" runat="server" Text="" /><asp:Label ID="lblPartPayAge" runat="server" Visible="false" /></td></tr>
            <tr id="trPayPassword" runat="server"><td><asp:Localize ID="Localize14" runat="server" Text="支付密码：" /></td>
                <td><asp:Panel ID="panPayPassword" runat="server"><asp:Localize ID="Localize15" runat="server" Text="" /><asp:TextBox ID="TxtPayPassword" runat="server" TextMode="Password" /></asp:Panel>
                    <pec:ExtendedLabel ID="LblHrefSetPayPassword" runat="server" /></td></tr>
        </table>
        <p><asp:Button ID="BtnSave" runat="server" Text="<%$ Resources:DynamicPageResources, User_Shop_AddPayment_BtnSave %>" OnClick="BtnSave_Click" />
            <asp:Label ID="LabMessage" runat="server" /></p>
    </form>
</body>
</html>
