<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ClientAnnalShow" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>联系记录</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <h3><asp:Label ID="Label1" runat="server" Text="联系记录" /></h3>
        <table>
            <tr><td>客户：</td><td><asp:Label ID="Label2" runat="server" /></td><td>联系方式：</td><td><asp:Label ID="Label3" runat="server" /></td></tr>
            <tr><td>联系人：</td><td><asp:Label ID="Label4" runat="server" /></td><td>联系时间：</td><td><asp:Label ID="Label5" runat="server" /></td></tr>
            <tr><td>录入者：</td><td><asp:Label ID="Label8" runat="server" /></td><td>记录时间：</td><td><asp:Label ID="Label7" runat="server" /></td></tr>
            <tr><td>联系内容：</td><td colspan="3"><asp:Label ID="Label6" runat="server" /></td></tr>
        </table>
        <p><pec:ExtendedButton ID="BtnReturn" runat="server" Text="返回" OnClick="BtnReturn_Click" /></p>
    </form>
</body>
</html>
