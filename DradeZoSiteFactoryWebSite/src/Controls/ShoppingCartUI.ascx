<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.ShoppingCartUI" %>
<asp:Repeater ID="RptShoppingCart" runat="server">
    <HeaderTemplate><table><tr><th>商品名称</th><th>属性</th><th>数量</th></tr></HeaderTemplate>
    <ItemTemplate><tr><td><%# HttpUtility.HtmlEncode(((DradeZo.SiteFactory.Model.Shop.ShoppingCartInfo)Container.DataItem).ProductInfomation.ProductName) %></td><td><%# HttpUtility.HtmlEncode(Eval("Property")) %></td><td><%# Eval("Quantity") %></td></tr></ItemTemplate>
    <FooterTemplate></table></FooterTemplate>
</asp:Repeater>
