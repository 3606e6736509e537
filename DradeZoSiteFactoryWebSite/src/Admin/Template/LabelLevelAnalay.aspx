<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Template.LabelLevelAnalay" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>模板标签层次分析</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <h3>模板 <%= Server.HtmlEncode(out_TemplateName) %> 的标签</h3>
        <div id="LabelLevel" style="width:<%= m_TemplateWidth %>px;min-height:<%= m_TemplateHight %>px;"></div>
        <script type="text/javascript">
            // Each entry is "level.index.children.ajax.type|||name": the labels of the template at level 0,
            // each followed by the labels its content holds, one level deeper.
            var labels = [<%= outxmltext %>];
            var html = [];
            for (var i = 0; i < labels.length; i++) {
                var parts = labels[i].split('|||'), info = parts[0].split('.');
                var text = document.createElement('div');
                text.style.marginLeft = (info[0] * 24) + 'px';
                text.appendChild(document.createTextNode(parts[1] + '（' + info[4] + (info[3] == 'True' || info[3] == 'true' ? '，Ajax' : '') + '，子标签 ' + info[2] + ' 个）'));
                document.getElementById('LabelLevel').appendChild(text);
            }
        </script>
    </form>
</body>
</html>
