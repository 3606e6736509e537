<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Profile.QuickLinksSort" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>快捷菜单排序</title>
    <script type="text/javascript" src="../../JS/jquery.pack.js"></script>
    <script type="text/javascript" src="../../JS/jquery-ui.js"></script>
    <script type="text/javascript">
        // 拖动快捷菜单排序，保存时把菜单项的 id 按顺序交给 QuickLinks.asmx
        function OpenLink(leftUrl, rightUrl) { parent.frames['main_right'] ? parent.frames['main_right'].location = '../' + rightUrl : location.href = '../' + rightUrl; }
        function saveQuickLinks() {
            var order = jQuery('#QuickLinks li').map(function () { return this.id.replace(/^Links_/, ''); }).get().join(',');
            DradeZo.SiteFactory.Web.Components.QuickLinks.Save(order, function (saved) { alert(saved ? '保存成功！' : '保存失败！'); });
        }
        jQuery(function () { jQuery('#QuickLinks').sortable(); });
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="SmQuickLinksConfig" runat="server">
            <Services><asp:ServiceReference Path="QuickLinks.asmx" /></Services>
        </asp:ScriptManager>
        <ul id="QuickLinks">
            <asp:Repeater ID="RptMenu" runat="server">
                <ItemTemplate><asp:Literal ID="LitLink" runat="server" /></ItemTemplate>
            </asp:Repeater>
        </ul>
        <input type="button" value="保存排序" onclick="saveQuickLinks()" />
    </form>
</body>
</html>
