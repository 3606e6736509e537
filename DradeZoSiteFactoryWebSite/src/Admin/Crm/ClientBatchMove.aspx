<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ClientBatchMove" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>批量设置客户所有者</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <p>选中的客户：<br /><asp:ListBox ID="LstClient" runat="server" Rows="10" /></p>
        <p>设为以下管理员的客户：<br /><asp:ListBox ID="LstAdmin" runat="server" Rows="10" />
            <pe:RequiredFieldValidator ID="ValrAdmin" runat="server" ControlToValidate="LstAdmin" Display="Dynamic" ErrorMessage="请选择管理员！" /></p>
        <asp:HiddenField ID="HdnClientIDList" runat="server" />
        <p><pec:ExtendedButton ID="EBtnBatchMove" runat="server" Text="确定" OnClick="EBtnBatchMove_Click" /></p>
    </form>
</body>
</html>
