<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.ProductList" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>选择商品</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>商品名称：<asp:TextBox ID="TxtKeyWord" runat="server" /> <asp:Button ID="BtnSearch" runat="server" Text="搜索" OnClick="BtnSearch_Click" /></p>
        <p><asp:Repeater ID="RptModelList" runat="server">
            <ItemTemplate><asp:LinkButton ID="LbtnModelName" runat="server" CommandName="ShowPresentList" CommandArgument='<%# Eval("ModelId") %>'
                OnCommand="RptModelList_ItemCommand" Text='<%# Eval("ModelName") %>' /> </ItemTemplate>
        </asp:Repeater></p>
        <asp:DataList ID="DlstProduct" runat="server" RepeatColumns="4" RepeatDirection="Horizontal" OnItemDataBound="DlstProduct_ItemDataBound">
            <ItemTemplate>
                <asp:ImageButton ID="Imgbtn" runat="server" AlternateText='<%# Eval("ProductName") %>' /><br />
                <asp:LinkButton ID="LbtnProductName" runat="server" />
            </ItemTemplate>
        </asp:DataList>
        <asp:Table ID="TbEmpty" runat="server" Visible="false"><asp:TableRow><asp:TableCell>没有找到商品！</asp:TableCell></asp:TableRow></asp:Table>
        <pe:AspNetPager ID="Pager" runat="server" OnPageChanged="Pager_PageChanged" />
        <asp:HiddenField ID="HdnModelId" runat="server" />
    </form>
</body>
</html>
