<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.MailSubscribes" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>邮件订阅</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Localize ID="Localize1" runat="server" Text="邮件订阅" /></h3>
        <p><asp:Localize ID="Localize2" runat="server" Text="请选择要订阅的项目，并填写您的邮件地址：" /></p>
        <asp:CheckBoxList ID="cblSubscriptionItems" runat="server" DataTextField="Name" DataValueField="Id" RepeatDirection="Horizontal" />
        <asp:Label ID="lblMsg" runat="server" Visible="false" Text="目前没有可订阅的项目。" />
        <asp:Panel ID="pnlSubscribe" runat="server">
            邮件地址：<asp:TextBox ID="txtMail" runat="server" />
            <asp:RequiredFieldValidator ID="RaEmail" runat="server" ControlToValidate="txtMail" ErrorMessage="请填写邮件地址" Display="Dynamic" />
            <asp:RegularExpressionValidator ID="RegEmail" runat="server" ControlToValidate="txtMail" ErrorMessage="邮件地址格式不正确" Display="Dynamic"
                ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" />
            <asp:Button ID="btnSubscribe" runat="server" Text="订阅" OnClick="btnSubscribe_Click" />
        </asp:Panel>
    </form>
</body>
</html>
