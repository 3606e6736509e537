<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Accessories.FloatingFileUpload" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>上传文件</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:FileUpload ID="FupFile" runat="server" />
        <pe:RequiredFieldValidator ID="ValFile" runat="server" ControlToValidate="FupFile" ErrorMessage="请选择要上传的文件" Display="Dynamic" />
        <asp:Button ID="BtnUpload" runat="server" Text="上传" OnClick="BtnUpload_Click" />
        <asp:Label ID="LblMessage" runat="server" />
    </form>
</body>
</html>
