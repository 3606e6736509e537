<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.ReturnOrder" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>返还金额</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <table>
            <tr><td>订单编号：</td><td><asp:Label ID="LblOrderID" runat="server" /></td></tr>
            <tr><td>订单金额：</td><td><asp:Label ID="LblOrderTotal" runat="server" /></td></tr>
            <tr><td>返还给：</td><td><asp:DropDownList ID="dropReturnObject" runat="server" AutoPostBack="true" OnSelectedIndexChanged="dropReturnObject_SelectedIndexChanged">
                <asp:ListItem Value="1">客户</asp:ListItem><asp:ListItem Value="0">代理商</asp:ListItem></asp:DropDownList> <asp:Label ID="LblUserName" runat="server" /></td></tr>
            <tr><td>返还金额：</td><td><asp:TextBox ID="TxtMoney" runat="server" />元
                <asp:RangeValidator ID="rangMoney" runat="server" ControlToValidate="TxtMoney" Type="Double" MinimumValue="0.01" MaximumValue="99999999" Display="Dynamic" ErrorMessage="金额不正确！" /></td></tr>
            <tr><td></td><td><asp:CheckBox ID="ChkIsSendMessage" runat="server" Text="发短信通知" /></td></tr>
        </table>
        <p><asp:Button ID="BtnSave" runat="server" Text="保存" OnClick="BtnSave_Click" /></p>
    </form>
</body>
</html>
