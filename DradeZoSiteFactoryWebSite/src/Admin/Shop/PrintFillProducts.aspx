<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.PrintFillProducts" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>打印补货单</title>
</head>
<body>
    <form id="form1" runat="server">
        <pec:ExtendedLabel ID="lblPrintFillProduct" runat="server" />
        <p><pec:ExtendedButton ID="BtnPrint" runat="server" Text="打印" OnClientClick="window.print();return false;" />
            <asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" /></p>
    </form>
</body>
</html>
