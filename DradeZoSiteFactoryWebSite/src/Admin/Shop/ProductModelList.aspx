<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.ProductModelList" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>选择商品模型</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:DataList ID="DlstProductModel" runat="server" OnItemDataBound="DlstProductModel_ItemDataBound">
            <ItemTemplate><asp:LinkButton ID="LbtnModelName" runat="server" /></ItemTemplate>
        </asp:DataList>
    </form>
</body>
</html>
