<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.SaleroomGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>销售额统计</title>
</head>
<body>
    <form id="form1" runat="server">
        <p><asp:DropDownList ID="DropYear" runat="server" DataValueField="Key" DataTextField="Value" /> <asp:DropDownList ID="DropMonth" runat="server" DataValueField="Key" DataTextField="Value" />（按日）
            <input type="button" value="统计" onclick="parent.frames['main_right'].location='Saleroom.aspx?Year='+document.getElementById('DropYear').value+'&amp;Month='+document.getElementById('DropMonth').value;" /></p>
        <p><asp:DropDownList ID="DropYear2" runat="server" DataValueField="Key" DataTextField="Value" />（按月）
            <input type="button" value="统计" onclick="parent.frames['main_right'].location='Saleroom.aspx?SaleroomType=1&amp;Year='+document.getElementById('DropYear2').value;" /></p>
    </form>
</body>
</html>
