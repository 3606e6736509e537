<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.UserLogOn" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>会员登录</title>
</head>
<body>
    <form id="Login" runat="server">
        <asp:Panel ID="panSiteFactory" runat="server" DefaultButton="IbtnEnter">
            <p><asp:Localize ID="Localize2" runat="server" Text="用户名：" /><asp:TextBox ID="TxtUserName" runat="server" MaxLength="20" />
                <pe:RequiredFieldValidator ID="ValrUserName" runat="server" ControlToValidate="TxtUserName" ErrorMessage="请输入用户名" Display="None" /></p>
            <p><asp:Localize ID="Localize3" runat="server" Text="密　码：" /><asp:TextBox ID="TxtPassword" runat="server" TextMode="Password" MaxLength="20" />
                <pe:RequiredFieldValidator ID="ValrPassword" runat="server" ControlToValidate="TxtPassword" ErrorMessage="请输入密码" Display="None" /></p>
            <asp:PlaceHolder ID="PhValCode" runat="server" Visible="false">
                <p><asp:Localize ID="Localize4" runat="server" Text="验证码：" /><asp:TextBox ID="TxtValidateCode" runat="server" MaxLength="6" />
                    <pe:ValidateCode ID="VcodeLogOn" runat="server" />
                    <pe:RequiredFieldValidator ID="ValrValidateCode" runat="server" ControlToValidate="TxtValidateCode" ErrorMessage="请输入验证码" Display="None" /></p>
            </asp:PlaceHolder>
            <p><asp:DropDownList ID="DropExpiration" runat="server">
                <asp:ListItem Value="None" Text="不保存" Selected="True" />
                <asp:ListItem Value="Day" Text="保存一天" />
                <asp:ListItem Value="Month" Text="保存一月" />
                <asp:ListItem Value="Year" Text="保存一年" />
            </asp:DropDownList>
            <asp:ImageButton ID="IbtnEnter" runat="server" AlternateText="登录" OnClick="IbtnEnter_Click" /></p>
            <p><a href="Register.aspx"><asp:Localize ID="Localize5" runat="server" Text="注册新会员" /></a>
                <a href="GetPassword.aspx"><asp:Localize ID="Localize6" runat="server" Text="忘记密码" /></a></p>
            <asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="true" ShowSummary="false" />
        </asp:Panel>
        <asp:Panel ID="panPririFen" runat="server" Visible="false">
            <p>支付宝账号：<asp:TextBox ID="TxtAlipayUserName" runat="server" />
                <pe:RequiredFieldValidator ID="regAlipayUserName" runat="server" ControlToValidate="TxtAlipayUserName" ErrorMessage="请输入支付宝账号" ValidationGroup="Alipay" Display="None" />
                <asp:ImageButton ID="btnAlipayLogins" runat="server" AlternateText="用支付宝账号登录" ValidationGroup="Alipay" OnClick="btnAlipayLogin_Click" /></p>
            <p><asp:Localize ID="Localize7" runat="server" Text="用户名：" /><asp:TextBox ID="TxtAlipayUser" runat="server" />
                <pe:RequiredFieldValidator ID="regAlipayUser" runat="server" ControlToValidate="TxtAlipayUser" ErrorMessage="请输入用户名" ValidationGroup="Member" Display="None" /></p>
            <p><asp:Localize ID="Localize8" runat="server" Text="密　码：" /><asp:TextBox ID="TxtAlipayPass" runat="server" TextMode="Password" />
                <pe:RequiredFieldValidator ID="regAlipayPass" runat="server" ControlToValidate="TxtAlipayPass" ErrorMessage="请输入密码" ValidationGroup="Member" Display="None" /></p>
            <asp:PlaceHolder ID="PlaceHolder1" runat="server" Visible="false">
                <p><asp:Localize ID="Localize1" runat="server" Text="验证码：" /><asp:TextBox ID="TxtCode" runat="server" />
                    <pe:ValidateCode ID="valsCode" runat="server" />
                    <pe:RequiredFieldValidator ID="regAlipayCode" runat="server" ControlToValidate="TxtCode" ErrorMessage="请输入验证码" ValidationGroup="Member" Display="None" /></p>
            </asp:PlaceHolder>
            <p><asp:DropDownList ID="dropCookie" runat="server">
                <asp:ListItem Value="None" Text="不保存" Selected="True" />
                <asp:ListItem Value="Day" Text="保存一天" />
                <asp:ListItem Value="Month" Text="保存一月" />
                <asp:ListItem Value="Year" Text="保存一年" />
            </asp:DropDownList>
            <asp:ImageButton ID="IbtnAlipayLogin" runat="server" AlternateText="登录" ValidationGroup="Member" OnClick="IbtnAlipayLogin_Click" /></p>
            <asp:ValidationSummary ID="valsAlipaySum" runat="server" ValidationGroup="Member" ShowMessageBox="true" ShowSummary="false" />
        </asp:Panel>
    </form>
</body>
</html>
