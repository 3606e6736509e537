<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.PresentList" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>选择促销商品</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>促销商品名称：<asp:TextBox ID="TxtKeyWord" runat="server" /> <asp:Button ID="BtnSearch" runat="server" Text="搜索" OnClick="BtnSearch_Click" /></p>
        <asp:DataList ID="DlstPresent" runat="server" RepeatColumns="4" RepeatDirection="Horizontal" OnItemDataBound="DlstPresent_ItemDataBound">
            <ItemTemplate>
                <asp:ImageButton ID="Imgbtn" runat="server" AlternateText='<%# Eval("PresentName") %>' /><br />
                <asp:LinkButton ID="LbtnProductName" runat="server" />
            </ItemTemplate>
        </asp:DataList>
        <asp:Table ID="TbEmpty" runat="server" Visible="false"><asp:TableRow><asp:TableCell>没有找到促销商品！</asp:TableCell></asp:TableRow></asp:Table>
        <pe:AspNetPager ID="Pager" runat="server" OnPageChanged="Pager_PageChanged" />
    </form>
</body>
</html>
