<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.TaxRateSetting" %>
<asp:RadioButtonList ID="RadlTaxRateType" runat="server" RepeatLayout="Flow">
    <asp:ListItem Value="0" Selected="True">价格含税，不开发票时无优惠</asp:ListItem>
    <asp:ListItem Value="1">价格含税，不开发票时有优惠</asp:ListItem>
    <asp:ListItem Value="5">价格不含税，需开发票时另加税</asp:ListItem>
    <asp:ListItem Value="6">价格不含税，需开发票时不另加税</asp:ListItem>
</asp:RadioButtonList>
