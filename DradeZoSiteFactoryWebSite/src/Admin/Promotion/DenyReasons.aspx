<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Promotion.DenyReasons" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>拒绝提取佣金的申请</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:Panel ID="PnlPerson" runat="server">
            <p>会员名：<asp:Label ID="LblUserName" runat="server" /></p>
            <p>申请金额：<asp:Label ID="LblAmount" runat="server" /></p>
            <p>当前余额：<asp:Label ID="LblBalance" runat="server" /></p>
            <p>申请时间：<asp:Label ID="LblTime" runat="server" /></p>
        </asp:Panel>
        <p>拒绝理由：<br /><asp:TextBox ID="TxtReasons" runat="server" TextMode="MultiLine" Rows="4" Columns="60" />
            <pe:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TxtReasons" Display="Dynamic" ErrorMessage="请填写拒绝理由！" /></p>
        <p><asp:Button ID="BtnAction" runat="server" Text="提交" OnClick="BtnAction_Click" /></p>
    </form>
</body>
</html>
