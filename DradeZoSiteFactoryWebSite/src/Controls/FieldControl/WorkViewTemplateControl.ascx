<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.FieldControl.WorkViewTemplateControl" %>
<pec:FieldControl ID="Field" runat="server" />
