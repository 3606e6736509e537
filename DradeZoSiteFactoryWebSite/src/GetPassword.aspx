<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.GetPassword" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>找回密码</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:PlaceHolder ID="PnlStep1" runat="server" Visible="false">
            <p>第一步：请输入您的用户名：<asp:TextBox ID="TxtUserName" runat="server" />
                <pe:RequiredFieldValidator ID="ValrTxtUserName" runat="server" ControlToValidate="TxtUserName" ErrorMessage="请输入用户名" ValidationGroup="Step1" />
                <asp:Button ID="BtnStep1" runat="server" Text="下一步" ValidationGroup="Step1" OnClick="BtnStep1_Click" /></p>
        </asp:PlaceHolder>
        <asp:PlaceHolder ID="PnlSendToEmail" runat="server" Visible="false">
            <p>您没有设置提示问题，我们将把重设密码的链接发到您注册时填写的邮箱。</p>
            <asp:RadioButtonList ID="RadPwdType" runat="server" RepeatDirection="Horizontal">
                <asp:ListItem Value="0" Text="登录密码" Selected="True" />
                <asp:ListItem Value="1" Text="支付密码" />
            </asp:RadioButtonList>
            <asp:Button ID="btnSendEmail" runat="server" Text="发送邮件" OnClick="btnSendEmail_Click" />
        </asp:PlaceHolder>
        <asp:PlaceHolder ID="PnlStep2" runat="server" Visible="false">
            <p>第二步：请回答密码提示问题。</p>
            <p>提示问题：<asp:Literal ID="LitQuestion" runat="server" /></p>
            <p>您的答案：<asp:TextBox ID="TxtAnswer" runat="server" /></p>
            <p>验证码：<asp:TextBox ID="TxtValidateCode" runat="server" MaxLength="6" /><pe:ValidateCode ID="VcodeLogOn" runat="server" />
                <pe:RequiredFieldValidator ID="ValrValidateCode" runat="server" ControlToValidate="TxtValidateCode" ErrorMessage="请输入验证码" ValidationGroup="Step2" /></p>
            <asp:RadioButtonList ID="RadListPwdType" runat="server" RepeatDirection="Horizontal">
                <asp:ListItem Value="0" Text="找回登录密码" Selected="True" />
                <asp:ListItem Value="1" Text="找回支付密码" />
            </asp:RadioButtonList>
            <asp:Button ID="BtnStep2" runat="server" Text="下一步" ValidationGroup="Step2" OnClick="BtnStep2_Click" />
        </asp:PlaceHolder>
        <asp:PlaceHolder ID="PnlStep3" runat="server" Visible="false">
            <p>第三步：请设置新的登录密码。</p>
            <p>新密码：<asp:TextBox ID="TxtPassword" runat="server" TextMode="Password" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidatorPassword" runat="server" ControlToValidate="TxtPassword"
                    ValidationExpression="^[\s\S]{6,20}$" ErrorMessage="密码长度须为 6 到 20 个字符" ValidationGroup="Step3" />
                <pe:RequiredFieldValidator ID="RequiredTxtPassword" runat="server" ControlToValidate="TxtPassword" ErrorMessage="请输入新密码" ValidationGroup="Step3" /></p>
            <p>确认密码：<asp:TextBox ID="TxtConfirmPassword" runat="server" TextMode="Password" />
                <pe:RequiredFieldValidator ID="RequiredTxtConfirmPassword" runat="server" ControlToValidate="TxtConfirmPassword" ErrorMessage="请再次输入新密码" ValidationGroup="Step3" />
                <asp:CompareValidator ID="CompareValTxtConfirmPassword" runat="server" ControlToValidate="TxtConfirmPassword" ControlToCompare="TxtPassword"
                    ErrorMessage="两次输入的密码不一致" ValidationGroup="Step3" /></p>
            <asp:Button ID="BtnStep3" runat="server" Text="修改密码" ValidationGroup="Step3" OnClick="BtnStep3_Click" />
        </asp:PlaceHolder>
        <asp:PlaceHolder ID="PalChangePayPassword" runat="server" Visible="false">
            <p>请设置新的支付密码。</p>
            <p>新支付密码：<asp:TextBox ID="txtNewPayPassword" runat="server" TextMode="Password" />
                <asp:RegularExpressionValidator ID="RegNewPayPassword" runat="server" ControlToValidate="txtNewPayPassword"
                    ValidationExpression="^[\s\S]{6,20}$" ErrorMessage="密码长度须为 6 到 20 个字符" ValidationGroup="PayPassword" />
                <pe:RequiredFieldValidator ID="RequiredtxtNewPayPassword" runat="server" ControlToValidate="txtNewPayPassword" ErrorMessage="请输入新支付密码" ValidationGroup="PayPassword" /></p>
            <p>确认支付密码：<asp:TextBox ID="txtConfirmNewPayPassword" runat="server" TextMode="Password" />
                <pe:RequiredFieldValidator ID="RequiredtxtConfirmNewPayPassword" runat="server" ControlToValidate="txtConfirmNewPayPassword" ErrorMessage="请再次输入新支付密码" ValidationGroup="PayPassword" />
                <asp:CompareValidator ID="CompNewPayPassword" runat="server" ControlToValidate="txtConfirmNewPayPassword" ControlToCompare="txtNewPayPassword"
                    ErrorMessage="两次输入的支付密码不一致" ValidationGroup="PayPassword" /></p>
            <asp:Button ID="btnChangePayPassword" runat="server" Text="修改支付密码" ValidationGroup="PayPassword" OnClick="btnChangePayPassword_Click" />
        </asp:PlaceHolder>
    </form>
</body>
</html>
