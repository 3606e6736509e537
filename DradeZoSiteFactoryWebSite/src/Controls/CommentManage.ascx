<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.CommentManage" %>
<table class="border" width="100%" cellpadding="2" cellspacing="1">
    <asp:Repeater ID="RptComment" runat="server">
        <ItemTemplate>
            <tr class="tdbg">
                <td><%# Server.HtmlEncode(Convert.ToString(Eval("UserName"))) %></td>
                <td><%# Eval("UpdateDateTime") %></td>
                <td><%# (bool)Eval("Status") ? "已审核" : "未审核" %></td>
                <td><b><%# Server.HtmlEncode(Convert.ToString(Eval("CommentTitle"))) %></b><br /><%# Server.HtmlEncode(Convert.ToString(Eval("Content"))) %></td>
                <td><%# Server.HtmlEncode(Convert.ToString(Eval("Reply"))) %></td>
            </tr>
        </ItemTemplate>
    </asp:Repeater>
</table>
