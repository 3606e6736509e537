<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.SendGoods" %>
<%@ Register TagPrefix="uc" TagName="SendMessageOfOrder" Src="~/Controls/Shop/SendMessageOfOrder.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>发货</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <table>
            <tr><td>客户名称：</td><td><asp:Label ID="LblClientName" runat="server" /></td></tr>
            <tr><td>会员名：</td><td><asp:Label ID="LblUserName" runat="server" /></td></tr>
            <tr><td>交易号：</td><td><asp:Label ID="LblTradeNo" runat="server" /></td></tr>
            <tr><td>收货人：</td><td><asp:Label ID="LblContacterName" runat="server" /></td></tr>
            <tr><td>订单编号：</td><td><asp:Label ID="LblOrderNum" runat="server" /><asp:HiddenField ID="HdnOrderId" runat="server" /></td></tr>
            <tr><td>订单金额：</td><td><asp:Label ID="LblMoneyTotal" runat="server" /></td></tr>
            <tr><td>已收款：</td><td><asp:Label ID="LblMoneyReceipt" runat="server" /></td></tr>
            <tr><td>送货方式：</td><td><asp:Label ID="LblDeliverType" runat="server" /></td></tr>
            <tr><td>发货日期：</td><td><pe:DatePicker ID="DpkDeliverItemDate" runat="server" />
                <pe:RequiredFieldValidator ID="ValrDeliverItemDate" runat="server" ControlToValidate="DpkDeliverItemDate" Display="Dynamic" ErrorMessage="请填写发货日期！" />
                <pe:RegexValidator ID="VdateDeliverItemDate" runat="server" ControlToValidate="DpkDeliverItemDate" ValidateType="Date" Display="Dynamic" ErrorMessage="日期不正确！" /></td></tr>
            <tbody id="TbodyExpress" runat="server">
                <tr><td>快递公司：</td><td><asp:DropDownList ID="dropExpressCompany" runat="server" />
                    <pe:RequiredFieldValidator ID="ValrExpressCompany" runat="server" ControlToValidate="dropExpressCompany" Display="Dynamic" ErrorMessage="请选择快递公司！" /></td></tr>
                <tr><td>快递单号：</td><td><asp:TextBox ID="TxtExpressNumber" runat="server" />
                    <pe:RequiredFieldValidator ID="ValrExpressNumber" runat="server" ControlToValidate="TxtExpressNumber" Display="Dynamic" Enabled="false" ErrorMessage="请填写快递单号！" /></td></tr>
            </tbody>
            <tr><td>经手人：</td><td><asp:TextBox ID="TxtHandlerName" runat="server" />
                <pe:RequiredFieldValidator ID="ValrHandlerName" runat="server" ControlToValidate="TxtHandlerName" Display="Dynamic" ErrorMessage="请填写经手人！" /></td></tr>
            <tr><td>备注：</td><td><asp:TextBox ID="TxtRemark" runat="server" Columns="50" /></td></tr>
            <tr><td>内部记录：</td><td><asp:TextBox ID="TxtMemo" runat="server" Columns="50" /></td></tr>
            <tr><td>通知：</td><td><uc:SendMessageOfOrder ID="SendMessageOfOrder1" runat="server" /></td></tr>
        </table>
        <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate>
            <table>
                <tr><th>商品名称</th><th>属性</th><th>订购数量</th><th>已发数量</th><th>待发数量</th><th>库存</th><th>本次发货</th></tr>
                <asp:Repeater ID="RptSendGoods" runat="server" OnItemDataBound="RptSendGoods_ItemDataBound"><ItemTemplate>
                    <tr><td><%# Eval("ProductName") %><asp:HiddenField ID="ItemID" runat="server" Value='<%# Eval("ItemId") %>' /></td>
                        <td><%# Eval("Property") %></td>
                        <td><asp:Label ID="LabAmount" runat="server" Text='<%# Eval("Amount") %>' /></td>
                        <td><asp:Label ID="LblAlreadySend" runat="server" /></td>
                        <td><asp:TextBox ID="LabNeedSend" runat="server" ReadOnly="true" Columns="5" /></td>
                        <td><asp:Label ID="LabStocks" runat="server" /></td>
                        <td><asp:TextBox ID="TxtSendNum" runat="server" Columns="5" /><asp:Label ID="LabNOSend" runat="server" Text="不需发货" Visible="false" />
                            <asp:RequiredFieldValidator ID="ValSendNum" runat="server" ControlToValidate="TxtSendNum" Display="Dynamic" ErrorMessage="请填写发货数量！" />
                            <asp:CompareValidator ID="ValcStocks" runat="server" ControlToValidate="TxtSendNum" Operator="LessThanEqual" Type="Integer" Display="Dynamic" ErrorMessage="库存不足！" /></td></tr>
                </ItemTemplate></asp:Repeater>
            </table>
        </ContentTemplate></asp:UpdatePanel>
        <asp:HiddenField ID="HdnAdminName" runat="server" />
        <asp:HiddenField ID="HdnIsAliay" runat="server" />
        <p><pec:ExtendedButton ID="BtnSaveDeliverItem" runat="server" Text="保存" OnClick="BtnSaveDeliverItem_Click" />
            <asp:Button ID="BtnReturn" runat="server" Text="返回" CausesValidation="false" OnClick="BtnReturn_Click" /></p>
    </form>
</body>
</html>
