<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ShellOutClient" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>客户交接</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <p>交接客户的管理员：<asp:TextBox ID="SelectFromerAdmin" runat="server" />
            <pe:RequiredFieldValidator ID="ValrFromerAdmin" runat="server" ControlToValidate="SelectFromerAdmin" Display="Dynamic" ErrorMessage="请输入交接客户的管理员！" /></p>
        <p>接收客户的管理员：<asp:TextBox ID="SelectNowadayAdmin" runat="server" />
            <pe:RequiredFieldValidator ID="ValrNowadayAdmin" runat="server" ControlToValidate="SelectNowadayAdmin" Display="Dynamic" ErrorMessage="请输入接收客户的管理员！" /></p>
        <p><asp:CheckBox ID="ChkFunctionary" runat="server" Text="同时把交接管理员跟单的订单交给接收管理员" /></p>
        <p><asp:Button ID="BtnSubmit" runat="server" Text="交接" OnClick="BtnSubmit_Click" />
            <asp:Button ID="CancelInput" runat="server" Text="取消" CausesValidation="false" OnClick="CancelInput_Click" /></p>
    </form>
</body>
</html>
