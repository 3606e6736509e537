<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.User.UserGroupUpgradeSetting" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>会员升级参数设置</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <table>
            <tr><th colspan="2"><asp:Label ID="LblTitle" runat="server" Text="会员组中会员自动升级参数设置" /></th></tr>
            <tr><td>会员组名称：</td><td><asp:Label ID="LblGroupName" runat="server" /></td></tr>
            <tr><td>会员组类型：</td><td><asp:Label ID="LblGropType" runat="server" /></td></tr>
            <tr><td>会员组说明：</td><td><asp:Label ID="LblDescription" runat="server" /></td></tr>
            <tr><td>升级到的会员组：</td><td><asp:DropDownList ID="DropUpgradeToUserGroup" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropUpgradeToUserGroup_SelectedIndexChanged" /></td></tr>
            <tr><td>升级方式：</td><td>
                <asp:RadioButtonList ID="RadlAutoUpgrade" runat="server" RepeatDirection="Horizontal">
                    <asp:ListItem Value="1" Selected="True">自动升级</asp:ListItem>
                    <asp:ListItem Value="0">会员确认后升级</asp:ListItem>
                </asp:RadioButtonList></td></tr>
            <tr><td>资金余额达到</td><td><asp:TextBox ID="TxtMoney" runat="server" Text="0" /> 元时升级到<pec:ExtendedLabel ID="LblUpgradeToUserGroup1" runat="server" />
                <asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="TxtMoney" Type="Integer" MinimumValue="0" MaximumValue="99999999" ErrorMessage="请输入整数" Display="Dynamic" /></td></tr>
            <tr><td>累计消费资金达到</td><td><asp:TextBox ID="TxtConsumeMoney" runat="server" Text="0" /> 元时升级到<pec:ExtendedLabel ID="LblUpgradeToUserGroup2" runat="server" />
                <asp:RangeValidator ID="RangeValidator2" runat="server" ControlToValidate="TxtConsumeMoney" Type="Integer" MinimumValue="0" MaximumValue="99999999" ErrorMessage="请输入整数" Display="Dynamic" /></td></tr>
            <tr><td><pec:ShowPointName ID="ShowPointName2" runat="server" />达到</td><td><asp:TextBox ID="TxtPoint" runat="server" Text="0" /> 时升级到<pec:ExtendedLabel ID="LblUpgradeToUserGroup3" runat="server" />
                <asp:RangeValidator ID="RangePoint" runat="server" ControlToValidate="TxtPoint" Type="Integer" MinimumValue="0" MaximumValue="9999" Display="Dynamic" /></td></tr>
            <tr><td>累计消费<pec:ShowPointName ID="ShowPointName1" runat="server" />达到</td><td><asp:TextBox ID="TxtConsumePoint" runat="server" Text="0" /> 时升级到<pec:ExtendedLabel ID="LblUpgradeToUserGroup4" runat="server" />
                <asp:RangeValidator ID="RangCusumePoint" runat="server" ControlToValidate="TxtConsumePoint" Type="Integer" MinimumValue="0" MaximumValue="9999" Display="Dynamic" /></td></tr>
            <tr><td>积分达到</td><td><asp:TextBox ID="TxtUserExp" runat="server" Text="0" /> 时升级到<pec:ExtendedLabel ID="LblUpgradeToUserGroup8" runat="server" />
                <asp:RangeValidator ID="RangeValidator5" runat="server" ControlToValidate="TxtUserExp" Type="Integer" MinimumValue="0" MaximumValue="99999999" ErrorMessage="请输入整数" Display="Dynamic" /></td></tr>
            <tr><td>升级到<pec:ExtendedLabel ID="LblUpgradeToUserGroup5" runat="server" />时</td><td>
                <asp:RadioButtonList ID="RadlUpgradeMoney" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                    <asp:ListItem Value="0" Selected="True">扣除</asp:ListItem>
                    <asp:ListItem Value="1">赠送</asp:ListItem>
                </asp:RadioButtonList>资金 <asp:TextBox ID="TxtUpgradeNeedMoney" runat="server" Text="0" /> 元</td></tr>
            <tr><td>升级到<pec:ExtendedLabel ID="LblUpgradeToUserGroup6" runat="server" />时</td><td>
                <asp:RadioButtonList ID="RadlUpgradePoint" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                    <asp:ListItem Value="0" Selected="True">扣除</asp:ListItem>
                    <asp:ListItem Value="1">赠送</asp:ListItem>
                </asp:RadioButtonList><pec:ShowPointName ID="ShowPointName8" runat="server" /> <asp:TextBox ID="TxtUpgradeNeedPoint" runat="server" Text="0" /> <pec:ShowPointName ID="ShowPointName5" runat="server" /></td></tr>
            <tr><td>升级到<pec:ExtendedLabel ID="LblUpgradeToUserGroup7" runat="server" />时</td><td>
                <asp:RadioButtonList ID="RadlUpgradeValidDate" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                    <asp:ListItem Value="0" Selected="True">扣除</asp:ListItem>
                    <asp:ListItem Value="1">赠送</asp:ListItem>
                </asp:RadioButtonList>有效期 <asp:TextBox ID="TxtUpgradeNeedValidDate" runat="server" Text="0" /> 天</td></tr>
            <tr><td>升级到<pec:ExtendedLabel ID="LblUpgradeToUserGroup9" runat="server" />时</td><td>
                <asp:RadioButtonList ID="RadlUpgradeUserExp" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                    <asp:ListItem Value="0" Selected="True">扣除</asp:ListItem>
                    <asp:ListItem Value="1">赠送</asp:ListItem>
                </asp:RadioButtonList>积分 <asp:TextBox ID="TxtUpgradeNeedUserExp" runat="server" Text="0" /></td></tr>
        </table>
        <asp:Button ID="BtnSubmit" runat="server" Text="保存设置" OnClick="ButtonSubmit_Click" />
        <asp:Button ID="BtnCancel" runat="server" Text="取消" CausesValidation="false" OnClick="ButtonCancel_Click" />
    </form>
</body>
</html>
