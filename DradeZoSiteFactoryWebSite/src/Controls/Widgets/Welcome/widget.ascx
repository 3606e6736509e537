<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.Widgets.Welcome_widget" %>
<p>欢迎您，<asp:Literal ID="LitAdminName" runat="server" />！</p>
<ul>
    <li>待审核的内容：<asp:Literal ID="LitContent" runat="server" /></li>
    <li>待签收的内容：<asp:Literal ID="LitSignin" runat="server" /></li>
    <li>待审核的评论：<asp:Literal ID="LitComment" runat="server" /></li>
    <li>未读的短消息：<asp:Literal ID="LitMessage" runat="server" /></li>
</ul>
