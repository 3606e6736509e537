<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.ValidateCodeImage2" %>
<pe:ValidateCodeImage ID="ValidateCodeImage1" runat="server" />
