<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.CategorySaleroomGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>类别销售额排行</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a href="CategorySaleroom.aspx" target="main_right">所有时间的类别销售额</a></li>
        </ul>
        <p><asp:DropDownList ID="DropYear" runat="server" DataValueField="Key" DataTextField="Value" /> <asp:DropDownList ID="DropMonth" runat="server" DataValueField="Key" DataTextField="Value" />
            <input type="button" value="统计" onclick="parent.frames['main_right'].location='CategorySaleroom.aspx?Year='+document.getElementById('DropYear').value+'&amp;Month='+document.getElementById('DropMonth').value;" /></p>
    </form>
</body>
</html>
