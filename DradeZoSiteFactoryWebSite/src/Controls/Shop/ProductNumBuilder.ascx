<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.Shop.ProductNumBuilder" %>
<asp:TextBox ID="TxtProductNum" runat="server" MaxLength="50" />
<asp:CheckBox ID="ChkAutoBuildNum" runat="server" Text="自动生成编号" Checked="true" />
