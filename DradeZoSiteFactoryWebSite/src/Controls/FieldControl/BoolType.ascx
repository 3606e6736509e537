<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.FieldControl.BoolType" %>
<asp:CheckBox ID="ChkBoolean" runat="server" />
