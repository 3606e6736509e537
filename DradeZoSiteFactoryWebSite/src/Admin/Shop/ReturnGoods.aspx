<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.ReturnGoods" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>客户退货</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <table>
            <tr><td>客户名称：</td><td><asp:Label ID="LblClientName" runat="server" /></td></tr>
            <tr><td>会员名：</td><td><asp:Label ID="LblUserName" runat="server" /></td></tr>
            <tr><td>收货人：</td><td><asp:Label ID="LblContacterName" runat="server" /></td></tr>
            <tr><td>订单编号：</td><td><asp:Label ID="LblOrderNum" runat="server" /><asp:HiddenField ID="HdnOrderId" runat="server" /></td></tr>
            <tr><td>订单金额：</td><td><asp:Label ID="LblMoneyTotal" runat="server" /></td></tr>
            <tr><td>已收款：</td><td><asp:Label ID="LblMoneyReceipt" runat="server" /></td></tr>
            <tr><td>送货方式：</td><td><asp:Label ID="LblDeliverType" runat="server" /></td></tr>
            <tr><td>退货日期：</td><td><pe:DatePicker ID="DpkDeliverItemDate" runat="server" />
                <pe:RequiredFieldValidator ID="ValrDeliverItemDate" runat="server" ControlToValidate="DpkDeliverItemDate" Display="Dynamic" ErrorMessage="请填写退货日期！" />
                <pe:RegexValidator ID="VdateDeliverItemDate" runat="server" ControlToValidate="DpkDeliverItemDate" ValidateType="Date" Display="Dynamic" ErrorMessage="日期不正确！" /></td></tr>
            <tr><td>经手人：</td><td><asp:TextBox ID="TxtHandlerName" runat="server" />
                <pe:RequiredFieldValidator ID="ValrHandlerName" runat="server" ControlToValidate="TxtHandlerName" Display="Dynamic" ErrorMessage="请填写经手人！" /></td></tr>
            <tr><td>退/换货原因：</td><td><asp:TextBox ID="TxtRemark" runat="server" Columns="50" /></td></tr>
            <tr><td>内部记录：</td><td><asp:TextBox ID="TxtMemo" runat="server" Columns="50" /></td></tr>
            <tr id="TdCreditProdut" runat="server" visible="false"><td colspan="2">积分商品退货后返还积分。</td></tr>
        </table>
        <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate>
            <table>
                <tr><th>商品名称</th><th>属性</th><th>订购数量</th><th>已发数量</th><th>库存</th><th>退/换货</th><th>数量</th></tr>
                <asp:Repeater ID="RptReturnGoods" runat="server" OnItemDataBound="RptReturnGoods_ItemDataBound"><ItemTemplate>
                    <tr><td><%# Eval("ProductName") %><asp:HiddenField ID="ItemID" runat="server" Value='<%# Eval("ItemId") %>' /></td>
                        <td><asp:Label ID="Labproperty" runat="server" Text='<%# Eval("Property") %>' /></td>
                        <td><%# Eval("Amount") %></td>
                        <td><asp:TextBox ID="TxtAlreadySend" runat="server" ReadOnly="true" Columns="5" /></td>
                        <td><asp:Label ID="LabStocks" runat="server" /></td>
                        <td><asp:RadioButtonList ID="RdbReturn" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" AutoPostBack="true" OnSelectedIndexChanged="RdbReturn_SelectedIndexChanged">
                                <asp:ListItem Value="0">换货</asp:ListItem><asp:ListItem Value="1" Selected="True">退货</asp:ListItem></asp:RadioButtonList>
                            <asp:DropDownList ID="DropProperty" runat="server" /></td>
                        <td><asp:TextBox ID="TxtReturnNum" runat="server" Columns="5" />
                            <asp:RegularExpressionValidator ID="VSReturnNum" runat="server" ControlToValidate="TxtReturnNum" ValidationExpression="^\d+$" Display="Dynamic" ErrorMessage="数量不正确！" /></td></tr>
                </ItemTemplate></asp:Repeater>
            </table>
        </ContentTemplate></asp:UpdatePanel>
        <asp:HiddenField ID="HdnAdminName" runat="server" />
        <p><pec:ExtendedButton ID="BtnSaveDeliverItem" runat="server" Text="保存" OnClick="BtnSaveDeliverItem_Click" />
            <asp:Button ID="BtnReturn" runat="server" Text="返回" CausesValidation="false" OnClick="BtnReturn_Click" /></p>
    </form>
</body>
</html>
