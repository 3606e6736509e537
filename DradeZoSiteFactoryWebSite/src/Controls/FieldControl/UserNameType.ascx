<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.FieldControl.UserNameType" %>
<asp:Label ID="LabUserName" runat="server" />
