<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.FloatingDialog" %>
<pec:ExtendedLiteral ID="LitText" runat="server" />
<asp:HiddenField ID="HdnLoadUrl" runat="server" />
