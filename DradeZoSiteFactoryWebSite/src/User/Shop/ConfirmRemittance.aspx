<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.User.Shop.ConfirmRemittance" %>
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
        <h3><asp:Localize ID="Localize1" runat="server" Text="<%$ Resources:DynamicPageResources, User_Shop_ConfirmRemittance_Localize1 %>" /></h3>
        <table>
            <tr><td><asp:Localize ID="Localize2" runat="server" Text="<%$ Resources:DynamicPageResources, User_Shop_ConfirmRemittance_Localize2 %>" /></td><td><asp:Label ID="LblClientName" runat="server" /></td></tr>
            <tr><td><asp:Localize ID="Localize3" runat="server" Text="<%$ Resources:DynamicPageResources, User_Shop_ConfirmRemittance_Localize3 %>" /></td><td><asp:Label ID="LblUserName" runat="server" /></td></tr>
            <tr id="TrOrders" runat="server"><td><asp:Literal ID="Literal1" runat="server" Text="汇款支付的订单：" /></td>
                <td><pe:ExtendedGridView ID="EgvOrders" runat="server" AutoGenerateColumns="false" AutoGenerateCheckBoxColumn="true" DataKeyNames="OrderId" OnRowDataBound="EgvOrders_RowDataBound">
                    <Columns>
                        <asp:BoundField HeaderText="订单编号" DataField="OrderNum" />
                        <asp:TemplateField HeaderText="订单金额"><ItemTemplate><asp:Label ID="LblMoneyTotal" runat="server" Text='<%# Eval("MoneyTotal", "{0:0.00}") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="已付款"><ItemTemplate><asp:Label ID="LblMoneyReceipt" runat="server" Text='<%# Eval("MoneyReceipt", "{0:0.00}") %>' /></ItemTemplate></asp:TemplateField>
                    </Columns>
                </pe:ExtendedGridView></td></tr>
        </table>
        <table id="TableCalculateMoney" runat="server">
            <tr><td><asp:Localize ID="Localize8" runat="server" Text="<%$ Resources:DynamicPageResources, User_Shop_ConfirmRemittance_Localize8 %>" /></td>
                <td><asp:TextBox ID="TxtDateAndTime" runat="server" />
                    <pe:RequiredFieldValidator ID="ValrRemittanceDate" runat="server" ControlToValidate="TxtDateAndTime" Display="Dynamic" ErrorMessage="<%$ Resources:DynamicPageResources, User_Shop_ConfirmRemittance_ValrRemittanceDate %>" />
                    <asp:RegularExpressionValidator ID="ValeDateAndTime" runat="server" ControlToValidate="TxtDateAndTime" ValidationExpression="\d{4}-\d{1,2}-\d{1,2}( \d{1,2}:\d{1,2}(:\d{1,2})?)?" Display="Dynamic" ErrorMessage="<%$ Resources:DynamicPageResources, User_Shop_ConfirmRemittance_ValeDateAndTime %>" /></td></tr>
            <tr><td><asp:Localize ID="Localize9" runat="server" Text="<%$ Resources:DynamicPageResources, User_Shop_ConfirmRemittance_Localize9 %>" /></td>
                <td><asp:TextBox ID="TxtMoney" runat="server" /><asp:Localize ID="Localize10" runat="server" Text="<%$ Resources:DynamicPageResources, User_Shop_ConfirmRemittance_Localize10 %>" />
                    <pe:RequiredFieldValidator ID="ValrMoney" runat="server" ControlToValidate="TxtMoney" Display="Dynamic" ErrorMessage="<%$ Resources:DynamicPageResources, User_Shop_ConfirmRemittance_ValrMoney %>" />
                    <asp:CompareValidator ID="ValcMoney" runat="server" ControlToValidate="TxtMoney" Operator="GreaterThan" ValueToCompare="0" Type="Currency" Display="Dynamic" ErrorMessage="<%$ Resources:DynamicPageResources, User_Shop_ConfirmRemittance_ValcMoney %>" /></td></tr>
            <tr><td><asp:Localize ID="Localize11" runat="server" Text="<%$ Resources:DynamicPageResources, User_Shop_ConfirmRemittance_Localize11 %>" /></td>
                <td><asp:DropDownList ID="DropBank" runat="server" />
                    <pe:RequiredFieldValidator ID="ValgBank" runat="server" ControlToValidate="DropBank" Display="Dynamic" ErrorMessage="<%$ Resources:DynamicPageResources, User_Shop_ConfirmRemittance_ValgBank %>" /></td></tr>
            <tr><td><asp:Localize ID="Localize12" runat="server" Text="<%$ Resources:DynamicPageResources, User_Shop_ConfirmRemittance_Localize12 %>" /></td><td><asp:TextBox ID="TxtRemark" runat="server" TextMode="MultiLine" /></td></tr>
            <tr><td><asp:Localize ID="Localize14" runat="server" Text="<%$ Resources:DynamicPageResources, User_Shop_ConfirmRemittance_Localize14 %>" /></td>
                <td><asp:CheckBox ID="ChkSendMessageToMaster" runat="server" Text="<%$ Resources:DynamicPageResources, User_Shop_ConfirmRemittance_ChkSendMessageToMaster %>" /></td></tr>
        </table>
        <p><asp:Localize ID="Localize15" runat="server" Text="" /><asp:Label ID="LblMsg" runat="server" /></p>
        <p><asp:Button ID="BtnConfirmRemittance" runat="server" Text="<%$ Resources:DynamicPageResources, User_Shop_ConfirmRemittance_BtnConfirmRemittance %>" OnClick="BtnConfirmRemittance_Click" />
            <asp:Button ID="BtnReturn" runat="server" CausesValidation="false" Text="<%$ Resources:DynamicPageResources, User_Shop_ConfirmRemittance_BtnReturn %>" OnClick="BtnReturn_Click" /></p>
        <asp:HiddenField ID="HdnReturnUrl" runat="server" />
        <asp:HiddenField ID="HdnOrderId" runat="server" />
        <asp:HiddenField ID="HdnOrderNum" runat="server" />
        <asp:HiddenField ID="HdnMemo" runat="server" />
        <asp:HiddenField ID="HdnSuccessMessage" runat="server" />
    </form>
</body>
</html>
