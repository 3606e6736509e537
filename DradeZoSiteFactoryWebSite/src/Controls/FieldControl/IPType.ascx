<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.FieldControl.IPType" %>
<asp:Label ID="LabUserIp" runat="server" />
