<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.ShowSuccess" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>保存商品成功</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Label ID="LblTitle" runat="server" Text="保存商品成功" /></h3>
        <table>
            <tr><td rowspan="3"><asp:Image ID="Image1" runat="server" /></td><td>所属栏目：<asp:Label ID="LblNode" runat="server" /></td></tr>
            <tr><td>商品名称：<asp:Label ID="LblProductName" runat="server" /></td></tr>
            <tr id="Keylord" runat="server"><td>关键字：<asp:Label ID="LblKeylord" runat="server" /></td></tr>
        </table>
        <p>
            <a href="Product.aspx?Action=Modify&amp;GeneralID=<%= m_ProductId %>&amp;NodeID=<%= m_NodeId %>&amp;ModelID=<%= m_ModelId %>">修改此商品</a>
            <a href="Product.aspx?Action=Add&amp;NodeID=<%= m_NodeId %>&amp;ModelID=<%= m_ModelId %>">继续添加商品</a>
            <a href="ProductView.aspx?GeneralID=<%= m_ProductId %>">预览商品</a>
            <a href="ProductManage.aspx?NodeID=<%= m_NodeId %>">商品管理</a>
        </p>
    </form>
</body>
</html>
