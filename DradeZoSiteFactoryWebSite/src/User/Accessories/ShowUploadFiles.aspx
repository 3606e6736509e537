<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.User.Accessories.ShowUploadFiles" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>上传的文件</title>
    <script type="text/javascript">
        function showPreview(content) {
            document.getElementById('preview').innerHTML = content;
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><th>类型</th><th>文件名</th><th>大小</th><th>上传时间</th><th>预览</th></tr>
            <asp:Repeater ID="RptFiles" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# GetShowExtension(System.IO.Path.GetExtension((string)Eval("Name")).TrimStart('.').ToLower()) %></td>
                        <td><a href="<%# BasePath + DradeZo.Framework.Components.SiteConfig.UploadFilesConfig.UploadDir + "/" + Eval("Path") %>" target="_blank"><%# HttpUtility.HtmlEncode(Eval("Name")) %></a></td>
                        <td><%# GetSize(Eval("Size").ToString()) %></td>
                        <td><%# Eval("UploadTime") %></td>
                        <td><a href="javascript:void(0)" onclick="showPreview('<%# GetFileContent((string)Eval("Name"), System.IO.Path.GetExtension((string)Eval("Name")).TrimStart('.').ToLower(), (string)Eval("Path")) %>')">预览</a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <pe:AspNetPager ID="Pager" runat="server" PageSize="20" OnPageChanged="Pager_PageChanged" />
        <div id="preview"></div>
    </form>
</body>
</html>
