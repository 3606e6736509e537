<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.PrintOrder" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>打印订单</title>
</head>
<body>
    <form id="form1" runat="server">
        <pec:ExtendedLabel ID="lblPrintOrder" runat="server" />
        <p><pec:ExtendedButton ID="BtnPrint" runat="server" Text="打印" OnClientClick="window.print(); return false;" />
            <pec:ExtendedButton ID="BtnShowButton" runat="server" Text="返回" OnClick="BtnShowButton_Click" /></p>
    </form>
</body>
</html>
