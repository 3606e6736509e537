<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.DeliverChargeUI" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>按省份设置运费</title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td>省份：</td><td><asp:ListBox ID="LstArrArea" runat="server" SelectionMode="Multiple" Rows="8" /></td></tr>
            <tr><td>首重运费：</td><td><asp:TextBox ID="TxtChargeMin" runat="server" Columns="8" />元</td></tr>
            <tr><td>首重：</td><td><asp:TextBox ID="TxtWeightMin" runat="server" Columns="8" />千克</td></tr>
            <tr><td>续重：</td><td><asp:TextBox ID="TxtWeightPerUnit" runat="server" Columns="8" />千克</td></tr>
            <tr><td>续重运费：</td><td><asp:TextBox ID="TxtChargePerUnit" runat="server" Columns="8" />元</td></tr>
            <tr><td>最高运费：</td><td><asp:TextBox ID="TxtChargeMax" runat="server" Columns="8" />元</td></tr>
        </table>
        <p><pec:ExtendedButton ID="BtnSave" runat="server" Text="保存" OnClick="BtnSave_Click" /></p>
    </form>
</body>
</html>
