<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Accessories.MultiplePhotoUpload" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>上传多张图片</title>
</head>
<body>
    <form id="form1" runat="server">
        <p><asp:FileUpload ID="FileUpload0" runat="server" /></p>
        <p><asp:FileUpload ID="FileUpload1" runat="server" /></p>
        <p><asp:FileUpload ID="FileUpload2" runat="server" /></p>
        <p><asp:FileUpload ID="FileUpload3" runat="server" /></p>
        <p><asp:FileUpload ID="FileUpload4" runat="server" /></p>
        <p><asp:FileUpload ID="FileUpload5" runat="server" /></p>
        <p><asp:FileUpload ID="FileUpload6" runat="server" /></p>
        <p><asp:FileUpload ID="FileUpload7" runat="server" /></p>
        <p><asp:FileUpload ID="FileUpload8" runat="server" /></p>
        <p><asp:FileUpload ID="FileUpload9" runat="server" /></p>
        <asp:Button ID="BtnUpload" runat="server" Text="上传" OnClick="BtnUpload_Click" />
        <asp:Label ID="LblMessage" runat="server" />
    </form>
</body>
</html>
