<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Shop.Alipay_UserLogin" %>
<form id="form1" runat="server"></form>
