<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.MergeClient" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>合并客户</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <p>合并到（主客户）：<pec:CrmSelectControl ID="PrincipalClient" runat="server" FileUrl="~/Admin/Crm/ClientList.aspx" />
            <pe:RequiredFieldValidator ID="ValrUser" runat="server" ControlToValidate="PrincipalClient" Display="Dynamic" ErrorMessage="请选择主客户！" /></p>
        <p>被合并的客户：<pec:CrmSelectControl ID="SubordinateClient" runat="server" FileUrl="~/Admin/Crm/ClientList.aspx" />
            <pe:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="SubordinateClient" Display="Dynamic" ErrorMessage="请选择被合并的客户！" /></p>
        <p>合并原因：<br /><asp:TextBox ID="TxtMergeReason" runat="server" TextMode="MultiLine" Rows="3" Columns="60" />
            <pe:RequiredFieldValidator ID="ValrMergeReason" runat="server" ControlToValidate="TxtMergeReason" Display="Dynamic" ErrorMessage="合并原因不能为空！" /></p>
        <p><asp:Button ID="BtnSubmit" runat="server" Text="合并" OnClick="BtnSubmit_Click" OnClientClick="return Page_ClientValidate() && confirm('被合并的客户将被删除，确定要合并吗？');" />
            <input id="CancelInput" runat="server" type="button" value="取消" onclick="history.back();" /></p>
    </form>
</body>
</html>
