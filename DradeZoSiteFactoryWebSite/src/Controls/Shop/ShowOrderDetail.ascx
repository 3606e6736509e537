<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.ShowOrderDetail" %>
<asp:Literal ID="LtrOrderDetail" runat="server" />
