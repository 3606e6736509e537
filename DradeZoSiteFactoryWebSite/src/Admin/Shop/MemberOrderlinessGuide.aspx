<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.MemberOrderlinessGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>会员购物清单</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>会员名：<asp:TextBox ID="TxtUserName" runat="server" /></p>
        <p><asp:DropDownList ID="DropYear" runat="server" DataValueField="Key" DataTextField="Value" /> <asp:DropDownList ID="DropMonth" runat="server" DataValueField="Key" DataTextField="Value" />
            <input type="button" value="该月清单" onclick="parent.frames['main_right'].location='MemberOrderliness.aspx?UserName='+encodeURIComponent(document.getElementById('TxtUserName').value)+'&amp;Year='+document.getElementById('DropYear').value+'&amp;Month='+document.getElementById('DropMonth').value;" />
            <input type="button" value="全部清单" onclick="parent.frames['main_right'].location='MemberOrderliness.aspx?UserName='+encodeURIComponent(document.getElementById('TxtUserName').value);" /></p>
    </form>
</body>
</html>
