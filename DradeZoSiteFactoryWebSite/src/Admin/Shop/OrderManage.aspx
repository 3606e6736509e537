<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.OrderManage" %>
<%@ Register TagPrefix="uc" TagName="ShowOrderDetail" Src="~/Controls/Shop/ShowOrderDetail.ascx" %>
<%@ Register TagPrefix="uc" TagName="ShowOrder" Src="~/Controls/ShowOrder.ascx" %>
<%@ Register TagPrefix="uc" TagName="SendMessageOfOrder" Src="~/Controls/Shop/SendMessageOfOrder.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>订单信息</title>
    <script type="text/javascript">
        function CallServer(arg, context) { <%= m_CallServer %>; }
        function OrderManageClientCallBack(result, context) {
            var r = eval('(' + result + ')');
            alert(r.message);
            if (r.url) { location.href = r.url; } else { location.reload(); }
        }
        function PageReload() { location.reload(); }
        function CallWithReason(name, box) { CallServer('*' + name + '$$$' + document.getElementById(box).value, ''); return false; }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <p><pec:ExtendedLinkButton ID="LbtnAnterior" runat="server" Text="上一个订单" OnCommand="LbtnAnterior_Click" />
            <pec:ExtendedLinkButton ID="LbtnNext" runat="server" Text="下一个订单" OnCommand="LbtnAnterior_Click" /></p>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server" OnLoad="UpdatePanel1_OnLoad"><ContentTemplate>
            <uc:ShowOrderDetail ID="ShowOrderDetail1" runat="server" />
        </ContentTemplate></asp:UpdatePanel>
        <uc:ShowOrder ID="ShowOrder1" runat="server" />
        <asp:HiddenField ID="HdnAdminName" runat="server" />
        <asp:HiddenField ID="HdnOrderId" runat="server" />
        <div id="divButton" runat="server">
            <pec:ExtendedButton ID="BtnModify" runat="server" Text="修改订单" OnClick="BtnModify_Click" />
            <pec:ExtendedButton ID="BtnConfirm" runat="server" Text="确认订单" OnClientClick="CallServer('*OrderConfirm$$$1', ''); return false;" />
            <pec:ExtendedButton ID="BtnCancelConfirm" runat="server" Text="取消确认" OnClientClick="CallServer('CancelConfirm', ''); return false;" />
            <pec:ExtendedButton ID="BtnRubbish" runat="server" Text="作废订单" OnClientClick="return CallWithReason('Rubbish', 'TxtRemark');" />
            <pec:ExtendedButton ID="BtnPause" runat="server" Text="暂停处理" OnClientClick="return CallWithReason('Pause', 'TxtPause');" />
            <pec:ExtendedButton ID="BtnResumeOrder" runat="server" Text="恢复正常" OnClientClick="return CallWithReason('ResumeOrder', 'TxtResumeOrder');" />
            <pec:ExtendedButton ID="BtnDelete" runat="server" Text="删除订单" OnClientClick="return CallWithReason('Delete', 'TxtDelete');" />
            <br />
            <pem:FloatDivDialog ID="FdvOrderRemitAndPay" runat="server" Name="银行汇款" Title="银行汇款" ShowType="1" Width="600" Height="450" />
            <pem:FloatDivDialog ID="FdvAddPayment" runat="server" Name="使用资金余额支付" Title="使用资金余额支付" ShowType="1" Width="600" Height="450" />
            <pem:FloatDivDialog ID="FdvMoneyPayment" runat="server" Name="现金支付" Title="现金支付" ShowType="1" Width="600" Height="450" />
            <pec:ExtendedButton ID="BtnAgentPayment" runat="server" Text="代理商支付" Enabled="false" OnClientClick="CallServer('AgentPayment', ''); return false;" />
            <pem:FloatDivDialog ID="FdvOrderRefund" runat="server" Name="退款" Title="退款" ShowType="1" Width="600" Height="450" Enabled="false" />
            <pem:FloatDivDialog ID="FdvReturnMoney" runat="server" Name="返还金额" Title="返还金额" ShowType="1" Width="600" Height="450" />
            <br />
            <pec:ExtendedButton ID="BtnInformSend" runat="server" Text="通知仓库发货" Enabled="false" OnClientClick="CallServer('InformSend', ''); return false;" />
            <pec:ExtendedButton ID="BtnNotNeedSend" runat="server" Text="不需要发货" Enabled="false" OnClientClick="CallServer('NotNeedSend', ''); return false;" />
            <pec:ExtendedButton ID="BtnSetDistributing" runat="server" Text="设为配送中" Enabled="false" OnClientClick="CallServer('SetDistributing', ''); return false;" />
            <pec:ExtendedButton ID="BtnEnabledDownload" runat="server" Text="开通下载" Visible="false" OnClientClick="CallServer('OpenDown', ''); return false;" />
            <pec:ExtendedButton ID="BtnCancelDownload" runat="server" Text="取消下载" Visible="false" OnClientClick="CallServer('CancelDown', ''); return false;" />
            <pec:ExtendedButton ID="BtnShowSendCard" runat="server" Text="交付充值卡" Enabled="false" OnClientClick="document.getElementById('divSendCard').style.display=''; return false;" />
            <pem:FloatDivDialog ID="FdvSendGoods" runat="server" Name="发货" Title="发货" ShowType="1" Width="700" Height="500" Enabled="false" />
            <pec:ExtendedButton ID="BtnReceived" runat="server" Text="客户已签收" Visible="false" />
            <pem:FloatDivDialog ID="FdvReturnGoods" runat="server" Name="退货" Title="退货" ShowType="1" Width="700" Height="500" Enabled="false" />
            <pem:FloatDivDialog ID="FdvOrderInvoice" runat="server" Name="开发票" Title="开发票" ShowType="1" Width="600" Height="450" Enabled="false" />
            <pec:ExtendedButton ID="BtnEndOrder" runat="server" Text="结清订单" Enabled="false" OnClientClick="CallServer('OrderEnd', ''); return false;" />
            <pem:FloatDivDialog ID="FdvOrderTransfer" runat="server" Name="订单过户" Title="订单过户" ShowType="1" Width="600" Height="400" />
            <br />
            <pec:ExtendedButton ID="BtnPrintOrder" runat="server" Text="打印订单" OnClick="BtnPrintOrder_Click" />
            <pec:ExtendedButton ID="BtnMergeOrder" runat="server" Text="合并订单" Enabled="false" OnClick="BtnMergeOrder_Click" />
            <pec:ExtendedButton ID="BtnService" runat="server" Text="添加服务记录" OnClick="BtnService_Click" />
            <pec:ExtendedButton ID="BtnComplain" runat="server" Text="添加投诉记录" OnClick="BtnComplain_Click" />
            <pec:ExtendedButton ID="BtnMessage" runat="server" Text="发送消息" OnClick="BtnMessage_Click" />
            <pec:ExtendedButton ID="BtnMobileMessage" runat="server" Text="发送短信" OnClick="BtnMobileMessage_Click" />
            <pec:ExtendedButton ID="BtnDeleTrue" runat="server" Text="彻底删除" Visible="false" OnClientClick="CallServer('DeleTrue', ''); return false;" />
            <pec:ExtendedButton ID="BtnResume" runat="server" Text="恢复订单" Visible="false" OnClientClick="CallServer('Resume', ''); return false;" />
        </div>
        <p>确认订单时通知：<uc:SendMessageOfOrder ID="SendMessageOfOrder1" runat="server" />
            <pec:ExtendedButton ID="BtnConfirm2" runat="server" Text="确认订单" OnClientClick="CallServer('*OrderConfirm$$$1', ''); return false;" /></p>
        <div id="divSendCard" style="display: none">交付充值卡时通知：<uc:SendMessageOfOrder ID="SendMessageOfOrder2" runat="server" />
            <pec:ExtendedButton ID="BtnSendCard" runat="server" Text="交付充值卡" OnClientClick="CallServer('SendCard', ''); return false;" /></div>
        <p>作废原因：<asp:TextBox ID="TxtRemark" runat="server" /> <pec:ExtendedButton ID="BtnRubbish2" runat="server" Text="作废" OnClientClick="return CallWithReason('Rubbish', 'TxtRemark');" />
            暂停原因：<asp:TextBox ID="TxtPause" runat="server" /> <pec:ExtendedButton ID="BtnPause2" runat="server" Text="暂停" OnClientClick="return CallWithReason('Pause', 'TxtPause');" />
            恢复原因：<asp:TextBox ID="TxtResumeOrder" runat="server" /> <pec:ExtendedButton ID="btnResumeOrder2" runat="server" Text="恢复" OnClientClick="return CallWithReason('ResumeOrder', 'TxtResumeOrder');" />
            删除原因：<asp:TextBox ID="TxtDelete" runat="server" /> <pec:ExtendedButton ID="BtnDelete2" runat="server" Text="删除" OnClientClick="return CallWithReason('Delete', 'TxtDelete');" /></p>
    </form>
</body>
</html>
