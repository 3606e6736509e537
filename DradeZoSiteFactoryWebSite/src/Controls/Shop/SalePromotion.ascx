<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.Shop.SalePromotion" %>
<asp:RadioButtonList ID="RadlSalePromotionType" runat="server" RepeatLayout="Flow">
    <asp:ListItem Value="0" Selected="True">不促销</asp:ListItem>
    <asp:ListItem Value="1">买满数量送同样的商品</asp:ListItem>
    <asp:ListItem Value="2">买满数量送促销商品</asp:ListItem>
    <asp:ListItem Value="3">买就送同样的商品</asp:ListItem>
    <asp:ListItem Value="4">买就送促销商品</asp:ListItem>
</asp:RadioButtonList>
<br />最低购买数量：<asp:TextBox ID="TxtMinNumber" runat="server" Columns="5" Text="0" />
赠送数量：<asp:TextBox ID="TxtPresentNumber" runat="server" Columns="5" Text="0" />
促销商品：<asp:DropDownList ID="DropPresent" runat="server" DataTextField="PresentName" DataValueField="PresentId" AppendDataBoundItems="true"><asp:ListItem Value="0">（无）</asp:ListItem></asp:DropDownList>
