<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.ShopTreeXml" %>
<form id="form1" runat="server"></form>
