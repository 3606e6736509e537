<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Profile.ChangeManage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>切换管理员</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="SmgeRegion" runat="server" />
        <div style="<pec:ExtendedLiteral ID="ExtendedLiteral1" runat="server" />">
            切换到管理员：<asp:ListBox ID="ListBox1" runat="server" Rows="8" />
            <asp:Button ID="Button2" runat="server" Text="切换" CausesValidation="false" OnClick="Button2_Click" />
        </div>
        <div style="<pec:ExtendedLiteral ID="ELtr" runat="server" />">
            超级管理员密码：<asp:TextBox ID="TxTPassWord" runat="server" TextMode="Password" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TxTPassWord" ErrorMessage="请输入超级管理员密码" Display="Dynamic" />
            <asp:Button ID="Button1" runat="server" Text="切换回超级管理员" OnClick="Button1_Click" />
        </div>
    </form>
</body>
</html>
