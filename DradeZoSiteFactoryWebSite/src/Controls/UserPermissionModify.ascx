<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.UserPermissionModify" %>
<pec:ExtendedLabel ID="LblModelPurview" runat="server" />
