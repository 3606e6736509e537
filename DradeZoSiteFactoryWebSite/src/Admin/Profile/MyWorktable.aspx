<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Profile.MyWorktable" %>
<%@ Register TagPrefix="uc" TagName="WidgetZone" Src="~/Controls/Widgets/WidgetZone.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>我的工作台</title>
    <script type="text/javascript" src="../../JS/jquery.pack.js"></script>
    <script type="text/javascript" src="../../JS/jquery-ui.js"></script>
    <script type="text/javascript">
        // 工作台设置：以 XML 把操作发给 WidSeting.aspx，出错时显示它返回的信息，成功后重新载入
        function widgetRequest(body, reload) {
            jQuery.ajax({ url: 'WidSeting.aspx', type: 'POST', data: '<root>' + body + '</root>', contentType: 'text/xml', dataType: 'xml',
                success: function (xml) {
                    var status = jQuery(xml).find('status').text();
                    if (status == 'err') { alert(jQuery(xml).find('body').text()); }
                    else if (reload) { location.href = 'MyWorktable.aspx'; }
                }
            });
        }
        function xmlText(value) { return String(value).replace(/&/g, '&amp;').replace(/</g, '&lt;'); }
        function addwidget(name, prosion) { widgetRequest('<type>ADD</type><widgetname>' + xmlText(name) + '</widgetname><prosion>' + prosion + '</prosion>', true); }
        function removeWidget(id, e) { if (e) return; widgetRequest('<type>removeWidget</type><widgetid>' + xmlText(id) + '</widgetid>', true); }
        function columnIds(column) { return jQuery(column).children('.widget').map(function () { return this.id; }).get().join(','); }
        jQuery(function () {
            // 每个挂件加上编辑和关闭的链接；拖放挂件后把两栏的新顺序发给 WidSeting.aspx
            jQuery('.widget').each(function () {
                var id = this.id;
                jQuery(this).prepend(jQuery('<span class="widget_tools" style="float:right"></span>')
                    .append(jQuery('<a href="WidgetEdit.aspx?widgetid=' + encodeURIComponent(id) + '">编辑</a>'))
                    .append(' ')
                    .append(jQuery('<a class="widget_delete" href="#">关闭</a>').click(function () { removeWidget(id); return false; })));
            });
            jQuery('.widget_column').sortable({ connectWith: '.widget_column', items: '.widget', update: function (event, ui) {
                if (this === ui.item.parent()[0]) {
                    widgetRequest('<type>Move</type><order>' + columnIds('#widget_left') + ';' + columnIds('#widget_right') + '</order>', false);
                }
            }});
        });
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptMyWorktable" runat="server" />
        <asp:Button ID="Button1" runat="server" Text="设置" OnClick="Button1_Click" />
        <div style="<%= m_ShowSet %>">
            布局：<asp:RadioButtonList ID="Worktable_themes" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"
                AutoPostBack="true" OnSelectedIndexChanged="Worktable_themes_SelectedIndexChanged" />
            <asp:Button ID="SaveWorktable" runat="server" Text="保存为自定义布局" OnClick="SaveWorktable_Click" /><br />
            <pec:ExtendedLiteral ID="ELtr" runat="server" />
        </div>
        <uc:WidgetZone ID="WidgetZone1" runat="server" />
    </form>
</body>
</html>
