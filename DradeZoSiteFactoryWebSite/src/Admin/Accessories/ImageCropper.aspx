<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Accessories.ImageCropper" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>裁剪图片</title>
    <script type="text/javascript">
        // 裁剪的图片：打开本页的窗口中 ImageTextBoxId 文本框里的上传文件（相对于上传目录），或地址中的 ImageUrl
        var uploadPath = '<%= BasePath + UploadDir %>';
        function imageBox() {
            var id = '<%= HttpUtility.JavaScriptStringEncode(ImageTextBoxId ?? "") %>';
            return id && window.parent && window.parent.document.getElementById(id);
        }
        window.onload = function () {
            var box = imageBox();
            var img = document.getElementById('ImgCrop');
            if (!img.getAttribute('src')) {
                img.src = box ? uploadPath + box.value : '<%= HttpUtility.JavaScriptStringEncode(Request["ImageUrl"] ?? "") %>';
            }
        };
        // 裁剪参数：图片地址$$$左边$$$顶边$$$宽度$$$高度$$$显示宽度$$$显示高度
        function SetVariables() {
            var img = document.getElementById('ImgCrop');
            var value = function (id) { return document.getElementById(id).value; };
            document.getElementById('<%= HdnVariables.ClientID %>').value = img.getAttribute('src') + '$$$' + value('CropX') + '$$$' + value('CropY')
                + '$$$' + value('CropWidth') + '$$$' + value('CropHeight') + '$$$' + img.width + '$$$' + img.height;
            return true;
        }
        // 裁剪后的图片（相对于上传目录）填回文本框，关闭对话框
        function ReturnValue() {
            var box = imageBox();
            if (box) {
                box.value = '<%= HttpUtility.JavaScriptStringEncode(ImageText ?? "") %>';
            }
            var dialog = window.parent && window.parent.document.getElementById('<%= HttpUtility.JavaScriptStringEncode(ImageCropperDialogId ?? "") %>');
            if (dialog) {
                dialog.style.display = 'none';
            }
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <p><img id="ImgCrop" alt="" src="<%= SavePath %>" /></p>
        <p>
            左边：<input id="CropX" type="text" value="0" size="4" />
            顶边：<input id="CropY" type="text" value="0" size="4" />
            宽度：<input id="CropWidth" type="text" value="100" size="4" />
            高度：<input id="CropHeight" type="text" value="100" size="4" />
        </p>
        <asp:HiddenField ID="HdnVariables" runat="server" />
        <pe:OneClickButton ID="BtnCreate" runat="server" Text="裁剪" OnClientClick="return SetVariables();" OnClick="BtnCreateClick" />
    </form>
</body>
</html>
