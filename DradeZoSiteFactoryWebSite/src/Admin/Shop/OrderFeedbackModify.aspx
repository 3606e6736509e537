<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.OrderFeedbackModify" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>订单反馈</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <table>
            <tr><th colspan="2"><asp:Literal ID="LtrTitle" runat="server" Text="修改订单反馈信息" /></th></tr>
            <tr><td>反馈人：</td><td><asp:Label ID="LblUserName" runat="server" /></td></tr>
            <tr><td>反馈时间：</td><td><asp:Label ID="LbtnWriteTime" runat="server" /></td></tr>
            <tr><td>反馈内容：</td><td><asp:TextBox ID="TxtContent" runat="server" TextMode="MultiLine" Rows="6" Columns="60" /><asp:Label ID="LblContent" runat="server" Visible="false" /></td></tr>
            <asp:PlaceHolder ID="PlhReply" runat="server" Visible="false">
            <tr><td>回复内容：</td><td><asp:TextBox ID="TxtReply" runat="server" TextMode="MultiLine" Rows="6" Columns="60" /></td></tr>
            </asp:PlaceHolder>
        </table>
        <asp:HiddenField ID="HdnOrderId" runat="server" />
        <p><asp:Button ID="BtnSubmit" runat="server" Text="保存" OnClick="BtnSubmit_Click" />
            <asp:Button ID="BtnCancel" runat="server" Text="返回" CausesValidation="false" OnClick="BtnCancel_Click" /></p>
    </form>
</body>
</html>
