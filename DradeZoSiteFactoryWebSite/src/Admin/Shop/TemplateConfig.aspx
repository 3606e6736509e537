<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.TemplateConfig" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>商城模板设置</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="SmgeRegion" runat="server" />
        <h3>邮件模板</h3>
        <table>
            <tr><td>订单确认邮件：</td><td><asp:TextBox ID="TxtEmailOfOrderConfirm" runat="server" TextMode="MultiLine" Columns="80" Rows="5" /></td></tr>
            <tr><td>收款确认邮件：</td><td><asp:TextBox ID="TxtEmailOfReceiptMoney" runat="server" TextMode="MultiLine" Columns="80" Rows="5" /></td></tr>
            <tr><td>退款确认邮件：</td><td><asp:TextBox ID="TxtEmailOfRefund" runat="server" TextMode="MultiLine" Columns="80" Rows="5" /></td></tr>
            <tr><td>开发票确认邮件：</td><td><asp:TextBox ID="TxtEmailOfInvoice" runat="server" TextMode="MultiLine" Columns="80" Rows="5" /></td></tr>
            <tr><td>发货确认邮件：</td><td><asp:TextBox ID="TxtEmailOfDeliver" runat="server" TextMode="MultiLine" Columns="80" Rows="5" /></td></tr>
            <tr><td>发送点卡邮件：</td><td><asp:TextBox ID="TxtEmailOfSendCard" runat="server" TextMode="MultiLine" Columns="80" Rows="5" /></td></tr>
            <tr><td>可用的标签：</td><td><asp:TextBox ID="TxtLabels" runat="server" TextMode="MultiLine" Columns="80" Rows="3" ReadOnly="true" /></td></tr>
        </table>
        <h3>打印与通知模板</h3>
        <p>订单打印格式：<pe:PEeditor ID="fcEditorOrderPrintFormat" runat="server" /></p>
        <p>发货单打印格式：<pe:PEeditor ID="fcEditorConsignmentFormat" runat="server" /></p>
        <p>积分商品订单打印格式：<pe:PEeditor ID="fcEditorCreditOrderPrintFormat" runat="server" /></p>
        <p>积分商品发货单打印格式：<pe:PEeditor ID="fcEditorCreditConsignmentFormat" runat="server" /></p>
        <asp:TextBox ID="txtPrintFormat" runat="server" Visible="false" />
        <p>缺货登记到货通知：<pe:PEeditor ID="fcEditorOutOfStockLog" runat="server" /></p>
        <p>确认订阅邮件：<pe:PEeditor ID="fcConfirmSubscribeEmail" runat="server" /></p>
        <p>取消订阅提示：<pe:PEeditor ID="fcUnsubscribeEmail" runat="server" /></p>
        <p>补货单打印格式：<pe:PEeditor ID="fcEditorFillProduct" runat="server" /></p>
        <asp:TextBox ID="TxtFillProductFormat" runat="server" Visible="false" />
        <p><pec:ExtendedButton ID="BtnSubmit" runat="server" Text="保存设置" OnClick="BtnSubmit_Click" /></p>
    </form>
</body>
</html>
