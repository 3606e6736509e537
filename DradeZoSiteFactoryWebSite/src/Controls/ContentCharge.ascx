<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.ContentCharge" %>
<table class="border" width="100%" cellpadding="2" cellspacing="1">
    <tr class="tdbg"><td class="tdbgleft">阅读权限：</td><td><asp:Label ID="LblPermissionType" runat="server" /></td></tr>
    <tr class="tdbg"><td class="tdbgleft">阅读点数：</td><td><asp:Label ID="LblInfoPoint" runat="server" /></td></tr>
</table>
