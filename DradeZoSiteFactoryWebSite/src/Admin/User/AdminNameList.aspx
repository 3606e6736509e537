<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.User.AdminNameList" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>管理员列表</title>
    <script type="text/javascript">
        // 把点击的管理员名加入打开本页的窗口的管理员名输入框（以逗号分隔，不重复）
        function add(name) {
            var box = (window.opener || window.parent).document.getElementById('<%= Request.QueryString["ControlId"] %>') || document.getElementById('TxtAdminName');
            var names = box.value == '' ? [] : box.value.split(',');
            for (var i = 0; i < names.length; i++) { if (names[i] == name) return; }
            names.push(name);
            box.value = names.join(',');
        }
    </script>
</head>
<body>
    <form id="myform" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:TextBox ID="TxtAdminName" runat="server" />
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <asp:TextBox ID="TxtSearchRole" runat="server" />
                <asp:Button ID="BtnSearch" runat="server" Text="搜索" OnClick="BtnSearch_Click" />
                <asp:PlaceHolder ID="PlhRoleList" runat="server" />
                第<asp:Label ID="LblCurrenPage" runat="server" />页/共<asp:Label ID="LblMaxPage" runat="server" />页
                <asp:LinkButton ID="LbtnFirst" runat="server" OnClick="LbtnFirst_Click">首页</asp:LinkButton>
                <asp:LinkButton ID="LbtnPrevious" runat="server" OnClick="LbtnPrevious_Click">上一页</asp:LinkButton>
                <asp:LinkButton ID="LbtnNext" runat="server" OnClick="LbtnNext_Click">下一页</asp:LinkButton>
                <asp:LinkButton ID="LbtnLast" runat="server" OnClick="LbtnLast_Click">尾页</asp:LinkButton>
                每页<asp:TextBox ID="TxtRoleNameNum" runat="server" Width="30" />个
                转到第<asp:TextBox ID="TxtPage" runat="server" Width="30" AutoPostBack="true" OnTextChanged="TxtPage_TextChanged" />页
                <asp:HiddenField ID="HdnSearchType" runat="server" />
                <asp:HiddenField ID="HiddenField2" runat="server" />
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
