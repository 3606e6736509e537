<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Profile.ModifyShortCutContent" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>快捷录入内容</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="SmgeRegion" runat="server" />
        快捷录入内容（每行一条）：<br />
        <asp:TextBox ID="TxtShortCutContent" runat="server" TextMode="MultiLine" Rows="12" Columns="60" /><br />
        <asp:Button ID="BtnSubmit" runat="server" Text="保存" OnClick="BtnSubmit_Click" />
        <asp:Button ID="BtnCancle" runat="server" Text="取消" OnClick="BtnCancle_Click" />
    </form>
</body>
</html>
