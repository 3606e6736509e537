<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Install.Upgrade" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>网站升级</title>
</head>
<body>
    <form id="form1" runat="server">
        <h1>升级<%= ProductName %></h1>
        <p>当前程序集版本：<%= ProductVersion %></p>
        <p>当前数据库版本：<%= DataBaseVersion %></p>
        <p>数据库：<asp:DropDownList ID="DropSqlVersion" runat="server">
            <asp:ListItem Value="2005" Text="SQL Server 2005" />
            <asp:ListItem Value="2000" Text="SQL Server 2000" />
        </asp:DropDownList></p>
        <p>升级验证码：<asp:TextBox ID="TxtUpgradeIdentifyingCode" runat="server" TextMode="Password" />
            <asp:Label ID="LblErrMessage" runat="server" ForeColor="Red" /></p>
        <p><input id="BtnUpgrade" type="submit" value="开始升级" runat="server" onserverclick="BtnUpgrade_Click" /></p>
    </form>
</body>
</html>
