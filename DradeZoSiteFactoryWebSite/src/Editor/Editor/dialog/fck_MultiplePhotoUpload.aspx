<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Editor.Editor.dialog.fck_MultiplePhotoUpload" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>上传多个图片</title>
    <script type="text/javascript">
        // Sends each chosen file whole, as one chunk, to the administrator's upload handler (a member's: IsAdminManage off), which answers "path||thumbnail||file id".
        function UploadFiles(input) {
            var list = document.getElementById('UploadedFiles');
            for (var i = 0; i < input.files.length; i++) {
                (function (file) {
                    if (file.size > <%= m_MaxFileSizeKB %> * 1024) {
                        list.innerHTML += '<li>' + file.name + '：文件超过 <%= m_MaxFileSizeKB %> KB</li>';
                        return;
                    }
                    var x = new XMLHttpRequest();
                    x.open('POST', '<%= BasePath %><%= IsAdminManage ? "Admin/Accessories/HttpUploadHandler.ashx" : "User/Accessories/MultiplePhoto.ashx" %>?file=' + encodeURIComponent(file.name) + '&filesize=' + file.size
                        + '&NodeId=<%= m_NodeId %>&ModelId=<%= m_ModelId %>&FieldName=<%= HttpUtility.UrlEncode(m_FieldName) %>&ModuleName=<%= HttpUtility.UrlEncode(m_ModuleName) %>', true);
                    x.onreadystatechange = function () {
                        if (x.readyState == 4) {
                            var item = document.createElement('li');
                            item.appendChild(document.createTextNode(file.name + '：' + (x.status == 200 ? '<%= m_BasePath %>' + x.responseText.split('||')[0] : '上传失败')));
                            list.appendChild(item);
                        }
                    };
                    x.send(file);
                })(input.files[i]);
            }
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <% if (m_EnableUploadFiles) { %>
        <p>允许的文件：<%= m_FileExtArr %>，每个文件不超过 <%= m_MaxFileSizeKB %> KB</p>
        <p><input type="file" multiple="multiple" accept="<%= m_FileExtArr.Replace("*", string.Empty).Replace(";", ",") %>" onchange="UploadFiles(this)" /></p>
        <ul id="UploadedFiles"></ul>
        <% } else { %>
        <p>您没有上传文件的权限！</p>
        <% } %>
    </form>
</body>
</html>
