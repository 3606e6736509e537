<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.Shop.SendMessageOfOrder" %>
<asp:Literal ID="LtrDescription" runat="server" />
<asp:CheckBox ID="ChkMessageToUser" runat="server" Text="站内消息通知会员" />
<asp:CheckBox ID="ChkEmailToUser" runat="server" Text="邮件通知会员" />
<asp:CheckBox ID="ChkEmailToContacter" runat="server" Text="邮件通知收货人" />
<asp:CheckBox ID="ChkSmsToUser" runat="server" Text="短信通知会员" />
<asp:CheckBox ID="ChkSmsToContacter" runat="server" Text="短信通知收货人" />
