<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.ProductModelManageGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>商品模型</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a href="ProductModelManage.aspx" target="main">商品模型管理</a></li>
            <asp:Repeater ID="RptProductModelList" runat="server">
                <ItemTemplate><li><a href='ProductModel.aspx?Action=Modify&amp;ModelID=<%# Eval("ModelId") %>' target="main"><%# Eval("ModelName") %></a></li></ItemTemplate>
            </asp:Repeater>
        </ul>
    </form>
</body>
</html>
