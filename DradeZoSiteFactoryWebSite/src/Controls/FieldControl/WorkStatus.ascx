<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.FieldControl.WorkStatus" %>
<asp:RadioButtonList ID="RadlStatus" runat="server" />
