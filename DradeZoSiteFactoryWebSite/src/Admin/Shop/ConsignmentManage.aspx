<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.ConsignmentManage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>发货处理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <table>
            <tr><td>订单编号：</td><td><asp:Label ID="LblOrderNum" runat="server" /></td><td>客户名称：</td><td><asp:Label ID="LblClientName" runat="server" /></td></tr>
            <tr><td>会员名：</td><td><asp:Label ID="LblUserName" runat="server" /></td><td>代理商：</td><td><asp:Label ID="LblAgentName" runat="server" /></td></tr>
            <tr><td>开始日期：</td><td><asp:Label ID="LblBeginDate" runat="server" /></td><td>下单时间：</td><td><asp:Label ID="LblInputTime" runat="server" /></td></tr>
            <tr><td>需要发票：</td><td><asp:Label ID="LblNeedInvoice" runat="server" /></td><td>已开发票：</td><td><asp:Label ID="LblInvoiced" runat="server" /></td></tr>
            <tr><td>订单状态：</td><td><pec:ExtendedLabel ID="LblStatus" runat="server" /></td><td>付款状态：</td><td><pec:ExtendedLabel ID="LblMoneyTotal" runat="server" /></td></tr>
            <tr><td>物流状态：</td><td><pec:ExtendedLabel ID="LblDeliverStatus" runat="server" /></td><td></td><td></td></tr>
            <tr><td>收货人：</td><td><asp:Label ID="LblContacterName" runat="server" /></td><td>电话：</td><td><asp:Label ID="LblPhone" runat="server" /></td></tr>
            <tr><td>收货地址：</td><td><asp:Label ID="LblAddress" runat="server" /></td><td>邮政编码：</td><td><asp:Label ID="LblZipCode" runat="server" /></td></tr>
            <tr><td>电子邮件：</td><td><asp:Label ID="LblEmail" runat="server" /></td><td>手机：</td><td><asp:Label ID="LblMobile" runat="server" /></td></tr>
            <tr><td>付款方式：</td><td><asp:Label ID="LblPaymentType" runat="server" /></td><td>送货方式：</td><td><asp:Label ID="LblDeliverType" runat="server" /></td></tr>
            <tr><td>发票信息：</td><td colspan="3"><asp:Label ID="LblInvoiceContent" runat="server" /></td></tr>
            <asp:Repeater ID="RptProduct" runat="server" OnItemDataBound="RptProduct_ItemDataBound"><ItemTemplate>
                <tr><td><%# Eval("FieldAlias") %>：</td><td colspan="3"><asp:Literal ID="LitProductText" runat="server" /></td></tr>
            </ItemTemplate></asp:Repeater>
        </table>
        <table>
            <tr><th>商品名称</th><th>单位</th><th>数量</th><th>已发数量</th><th>服务期限</th><th>备注</th><th>库存</th><th>发货后库存</th></tr>
            <asp:Repeater ID="RptOrderItem" runat="server" OnItemDataBound="RptOrderItem_ItemDataBound"><ItemTemplate>
                <tr><td><%# GetProductName((string)Eval("ProductName"), (string)Eval("Property"), (int)Eval("SaleType")) %></td><td><%# Eval("Unit") %></td><td><%# Eval("Amount") %></td>
                    <td><asp:Literal ID="LtrAlreadySend" runat="server" /></td><td><asp:Literal ID="LtrServiceTerm" runat="server" /></td><td><asp:Label ID="LblItemRemark" runat="server" /></td>
                    <td><asp:Literal ID="LtrStock" runat="server" /> <asp:Label ID="LblStockState" runat="server" /></td><td><asp:Literal ID="LtrAfterStock" runat="server" /></td></tr>
            </ItemTemplate></asp:Repeater>
            <tr><td colspan="2">合计：</td><td><%= m_SumNum %></td><td colspan="5"></td></tr>
        </table>
        <asp:Table ID="TableDeliverItem" runat="server" />
        <asp:HiddenField ID="HdnOrderId" runat="server" />
        <p><pec:ExtendedButton ID="BtnShowDeliverItemDetails" runat="server" Text="发退货明细" OnClick="BtnShowDeliverItemDetails_Click" />
            <pec:ExtendedButton ID="BtnPrintConsignment" runat="server" Text="打印发货单" OnClick="BtnPrintConsignment_Click" />
            <pec:ExtendedButton ID="BtnSetDistributing" runat="server" Text="设为配送中" Visible="false" OnClick="BtnSetDistributing_Click" />
            <pec:ExtendedButton ID="BtnSendGoods" runat="server" Text="发货" Visible="false" OnClick="BtnSendGoods_Click" />
            <pec:ExtendedButton ID="BtnReceived" runat="server" Text="客户已签收" Visible="false" OnClick="BtnReceived_Click" />
            <pec:ExtendedButton ID="BtnReturnGoods" runat="server" Text="退货" Visible="false" OnClick="BtnReturnGoods_Click" />
            <pec:ExtendedButton ID="BtnSetPrintstate" runat="server" Text="设为已打印" OnClick="BtnSetPrintstate_Click" /></p>
    </form>
</body>
</html>
