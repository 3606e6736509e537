<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.PrintConsignment" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>打印发货单</title>
</head>
<body>
    <form id="form1" runat="server">
        <pec:ExtendedLabel ID="LblConsignment" runat="server" />
        <p><pec:ExtendedButton ID="BtnPrint" runat="server" Text="打印并设为已打印" OnClick="BtnPrint_Click" OnClientClick="window.print();" />
            <pec:ExtendedButton ID="BtnShowOnsignment" runat="server" Text="返回" OnClick="BtnShowOnsignment_Click" /></p>
    </form>
</body>
</html>
