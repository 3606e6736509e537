<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Contents.ContentHashProgress" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>重建标题索引</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="ScriptManager1" runat="server">
            <Services><asp:ServiceReference Path="GetHashKeyProgressService.asmx" /></Services>
        </asp:ScriptManager>
        <div id="Progress" style="<%= IsShow() %>">重建标题索引<ul id="ProgressMessage"></ul></div>
        <script type="text/javascript">
            // 分批（每批 20 条）调用 GetHashKeyProgressService 重建标题索引，直到完成或出错
            function UpdateProgress(startRowIndexId, completed, count) {
                DradeZo.SiteFactory.WebSite.Admin.Contents.GetHashKeyProgressService.UpdateProgress(startRowIndexId, completed, count, false, "false", function (info) {
                    var message = document.getElementById("ProgressMessage");
                    if (info.Status == 2) {
                        message.innerHTML += info.Message + "<li>" + info.ProgressBar + "%</li>";
                        UpdateProgress(info.StartRowIndexId, info.Completed, info.Count);
                    } else {
                        message.innerHTML += "<li>" + (info.Status == 1 ? info.ErrorMessage : "重建完成") + "</li>";
                    }
                });
            }
            if (document.getElementById("Progress").style.display != "none") UpdateProgress(0, 0, 1);
        </script>
    </form>
</body>
</html>
