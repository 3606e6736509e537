<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Promotion.PromotionSetting" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>推广参数设置</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <p>佣金支付方式：<asp:RadioButtonList ID="RadlPayType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" AutoPostBack="true">
            <asp:ListItem Value="true">每月结算</asp:ListItem>
            <asp:ListItem Value="false">会员申请</asp:ListItem>
        </asp:RadioButtonList></p>
        <p>最低提款金额：<asp:TextBox ID="TxtMinimumAmount" runat="server" />元
            <pe:RegexValidator ID="VmoneyMinimumAmount" runat="server" ControlToValidate="TxtMinimumAmount" ValidateType="Money" Display="Dynamic" ErrorMessage="请输入正确的金额！" /></p>
        <p>提款单位金额：<asp:TextBox ID="TxtUnitAmount" runat="server" />元
            <pe:RegexValidator ID="VmoneyUnitAmount" runat="server" ControlToValidate="TxtUnitAmount" ValidateType="Money" Display="Dynamic" ErrorMessage="请输入正确的金额！" />
            <asp:CheckBox ID="ChkUnitAmount" runat="server" Text="提款金额须为单位金额的整数倍" /></p>
        <p>推广注册的佣金：<asp:TextBox ID="TxtRegisterCommission" runat="server" />元
            <pe:RegexValidator ID="VmonyRegisterAmount" runat="server" ControlToValidate="TxtRegisterCommission" ValidateType="Money" Display="Dynamic" ErrorMessage="请输入正确的金额！" /></p>
        <p>推广注册须管理员审核：<asp:RadioButtonList ID="RadlIsAdminApproval" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="true">是</asp:ListItem>
            <asp:ListItem Value="false">否</asp:ListItem>
        </asp:RadioButtonList></p>
        <p>限制同一IP的推广注册：<asp:RadioButtonList ID="RadlIsExistIP" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" AutoPostBack="true">
            <asp:ListItem Value="true">是</asp:ListItem>
            <asp:ListItem Value="false">否</asp:ListItem>
        </asp:RadioButtonList></p>
        <p>同一IP的间隔时间：<asp:TextBox ID="TxtIPIntervalTime" runat="server" />
            <asp:RadioButtonList ID="RadlDateUnits" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                <asp:ListItem Value="hours">小时</asp:ListItem>
                <asp:ListItem Value="day">天</asp:ListItem>
                <asp:ListItem Value="month">月</asp:ListItem>
                <asp:ListItem Value="year">年</asp:ListItem>
            </asp:RadioButtonList>
            <pe:RegexValidator ID="Vreg" runat="server" ControlToValidate="TxtIPIntervalTime" ValidateType="Money" Display="Dynamic" ErrorMessage="请输入正确的间隔时间！" /></p>
        <p><asp:Button ID="BtnSubmit" runat="server" Text="保存设置" OnClick="BtnSubmit_Click" /></p>
    </form>
</body>
</html>
