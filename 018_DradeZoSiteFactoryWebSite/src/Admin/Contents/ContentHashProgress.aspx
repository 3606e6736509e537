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
        <div id="Progress" style="<%= IsShow() %>">重建标题索引</div>
    </form>
</body>
</html>
