<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.OrderFeedbackDetail" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>订单反馈详细信息</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <table>
            <tr><th colspan="2">订单反馈详细信息</th></tr>
            <tr><td>订单编号：</td><td><asp:Label ID="LblOrderNum" runat="server" /></td></tr>
            <tr><td>反馈时间：</td><td><asp:Label ID="LblWriteTime" runat="server" /></td></tr>
            <tr><td>会员名：</td><td><asp:Label ID="LblUserName" runat="server" /></td></tr>
            <tr><td>客户名称：</td><td><asp:Label ID="LblClientName" runat="server" /></td></tr>
            <tr><td>反馈内容：</td><td><asp:Label ID="LblContent" runat="server" /></td></tr>
            <tr><td>回复人：</td><td><asp:Label ID="LblReplyName" runat="server" /></td></tr>
            <tr><td>回复时间：</td><td><asp:Label ID="LblReplyTime" runat="server" /></td></tr>
            <tr><td>回复内容：</td><td><asp:Label ID="LblReplyContent" runat="server" /></td></tr>
        </table>
        <p><a href="OrderFeedbackManage.aspx">返回</a></p>
    </form>
</body>
</html>
