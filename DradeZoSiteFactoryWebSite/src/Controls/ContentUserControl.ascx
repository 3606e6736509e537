<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.ContentUserControl" %>
<pec:FieldControl ID="Field" runat="server" />
