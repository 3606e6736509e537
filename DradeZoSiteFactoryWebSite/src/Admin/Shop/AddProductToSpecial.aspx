<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.AddProductToSpecial" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>添加商品到专题</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <p>商品ID：<asp:TextBox ID="TxtGeneralId" runat="server" /></p>
        <p>目标专题：<asp:ListBox ID="LstSpecial" runat="server" Rows="10" SelectionMode="Multiple" /></p>
        <p><asp:Button ID="EBtnBacthSet" runat="server" Text="执行批处理" OnClick="EBtnBacthSet_Click" />
            <asp:Button ID="BtnCancel" runat="server" Text="取消" CausesValidation="false" OnClick="BtnCancel_Click" /></p>
    </form>
</body>
</html>
