<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.ContentSigin" %>
<table class="border" width="100%" cellpadding="2" cellspacing="1">
    <tr class="title"><td colspan="4"><asp:Localize ID="Localize1" runat="server" Text="<%$ Resources:DynamicPageResources, Controls_ContentSigin_Literal1 %>" /></td></tr>
    <tr class="tdbg"><td><asp:Localize ID="Localize6" runat="server" Text="<%$ Resources:DynamicPageResources, Controls_ContentSigin_Literal6 %>" /></td>
        <td><asp:Localize ID="Localize8" runat="server" Text="<%$ Resources:DynamicPageResources, Controls_ContentSigin_Literal8 %>" /></td><td>签收时间：</td><td>IP：</td></tr>
    <asp:Repeater ID="RptSigninLog" runat="server">
        <ItemTemplate>
            <tr class="tdbg"><td><%# Server.HtmlEncode(Convert.ToString(Eval("UserName"))) %></td><td><%# (bool)Eval("IsSignin") ? "已签收" : "未签收" %></td>
                <td><%# (bool)Eval("IsSignin") ? Eval("SigninTime") : "" %></td><td><%# Eval("IP") %></td></tr>
        </ItemTemplate>
    </asp:Repeater>
</table>
