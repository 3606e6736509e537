<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.Shop.DependentProduct" %>
<asp:TextBox ID="TxtDependentProducts" runat="server" MaxLength="255" Columns="40" />（与本商品捆绑销售的商品ID，以逗号分隔）
