<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.TransferLogUI" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>订单过户</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <table>
            <tr><td>订单编号：</td><td><asp:Literal ID="LtrOrderNum" runat="server" /></td></tr>
            <tr><td>客户名称：</td><td><asp:Literal ID="LtrClientName" runat="server" /></td></tr>
            <tr><td>会员名：</td><td><asp:Literal ID="LtrUserName" runat="server" /></td></tr>
            <tr><td>过户给：</td><td><asp:TextBox ID="TxtTargetUserName" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TxtTargetUserName" Display="Dynamic" ErrorMessage="请填写接收人的用户名！" /></td></tr>
            <tr><td>手续费：</td><td><asp:TextBox ID="TxtPoundage" runat="server" Text="0" />元
                <asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="TxtPoundage" Type="Double" MinimumValue="0" MaximumValue="99999999" Display="Dynamic" ErrorMessage="手续费不正确！" /></td></tr>
            <tr><td>手续费支付人：</td><td><asp:RadioButtonList ID="RadlPayer" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                <asp:ListItem Value="1" Selected="True">原订单会员</asp:ListItem><asp:ListItem Value="2">接收人</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><td>备注：</td><td><asp:TextBox ID="TxtRemark" runat="server" Columns="50" /></td></tr>
        </table>
        <asp:TextBox ID="TxtOrderID" runat="server" style="display: none" />
        <p><pec:ExtendedButton ID="BtnSave" runat="server" Text="保存" OnClick="BtnSave_Click" />
            <asp:Button ID="BtnReturn" runat="server" Text="返回" CausesValidation="false" OnClick="BtnReturn_Click" /></p>
    </form>
</body>
</html>
