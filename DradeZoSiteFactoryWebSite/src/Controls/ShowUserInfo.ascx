<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.ShowUserInfo" %>
<table>
    <tr><td>会员名：</td><td><asp:Label ID="LblUserName" runat="server" /></td></tr>
    <tr><td>资金余额：</td><td><asp:Label ID="LblBalance" runat="server" /></td></tr>
    <tr><td>点券：</td><td><asp:Label ID="LblUserPoint" runat="server" /></td></tr>
    <tr><td>有效期至：</td><td><asp:Label ID="LblEndTime" runat="server" /></td></tr>
</table>
