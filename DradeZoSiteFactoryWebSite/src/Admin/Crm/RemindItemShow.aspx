<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.RemindItemShow" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>预约提醒</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <h3><asp:Label ID="Label1" runat="server" Text="预约提醒" /></h3>
        <table>
            <tr><td>客户：</td><td><asp:Label ID="CorrelativeClient" runat="server" /></td><td>联系人：</td><td><asp:Label ID="CorrelativeContacter" runat="server" /></td></tr>
            <tr><td>提醒内容：</td><td colspan="3"><asp:Label ID="RemindContent" runat="server" /></td></tr>
            <tr><td>联系方式：</td><td><asp:Label ID="RelationType" runat="server" /></td><td>提醒方式：</td><td><asp:Label ID="RemindType" runat="server" /></td></tr>
            <tr><td>提醒时间：</td><td><asp:Label ID="RemindTime" runat="server" /></td><td>状态：</td><td><asp:Label ID="Status" runat="server" /></td></tr>
            <tr><td>创建者：</td><td><asp:Label ID="Creater" runat="server" /></td><td>创建时间：</td><td><asp:Label ID="CreateTime" runat="server" /></td></tr>
        </table>
        <p><pec:ExtendedButton ID="BtnReturn" runat="server" Text="返回" OnClick="BtnReturn_Click" /></p>
    </form>
</body>
</html>
