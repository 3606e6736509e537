<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.ProductTreeXml" %>
<form id="form1" runat="server"></form>
