<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Shop.PackageShoppingCart" %>
<form id="form1" runat="server"></form>
