<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.User.AdminList" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>选择管理员</title>
    <script type="text/javascript">
        // 把选中的管理员名交给打开本页的窗口的回调函数（JsFunctionName）
        function returnAdmin(names) {
            var target = window.opener || window.parent;
            target['<%= m_JsFunctionName %>'](names);
        }
        function selectAdmin(name) {
            <% if (m_Multiple) { %>
            var box = document.getElementById('TxtSelected');
            box.value = box.value == '' ? name : box.value + ',' + name;
            <% } else { %>
            returnAdmin(name);
            <% } %>
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:TextBox ID="TxtKeyWord" runat="server" />
        <asp:Button ID="BtnSearch" runat="server" Text="搜索" OnClick="BtnSearch_Click" />
        <asp:Panel ID="PnlMulitSelect" runat="server">
            已选：<input type="text" id="TxtSelected" value="" />
            <input type="button" value="确定" onclick="returnAdmin(document.getElementById('TxtSelected').value)" />
        </asp:Panel>
        <asp:DataList ID="DlstAdmin" runat="server" RepeatColumns="5" RepeatDirection="Horizontal">
            <ItemTemplate><span style="cursor:pointer;color:blue" onclick="selectAdmin('<%# HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode((string)Eval("AdminName"))) %>')"><%# HttpUtility.HtmlEncode((string)Eval("AdminName")) %></span></ItemTemplate>
        </asp:DataList>
        <pe:AspNetPager ID="Pager" runat="server" OnPageChanged="Pager_PageChanged" />
    </form>
</body>
</html>
