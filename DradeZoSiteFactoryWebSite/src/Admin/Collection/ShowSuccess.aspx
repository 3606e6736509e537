<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Collection.ShowSuccess" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>采集项目</title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td>项目名称：</td><td><asp:Label ID="LblName" runat="server" /></td></tr>
            <tr><td>所属栏目：</td><td><asp:Label ID="LblNode" runat="server" /></td></tr>
            <tr id="Author" runat="server"><td>内容模型：</td><td><asp:Label ID="LblModel" runat="server" /></td></tr>
            <tr><td>采集网址：</td><td><asp:Label ID="LblUrl" runat="server" /></td></tr>
            <tr><td>采集状态：</td><td><asp:Label ID="LblDetection" runat="server" /></td></tr>
        </table>
        <a href="CollectionItemManage.aspx">返回采集项目管理</a>
        <a href="Collection.aspx?ItemId=<%= m_ItemId %>">开始采集</a>
    </form>
</body>
</html>
