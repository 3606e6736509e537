<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.FieldControl.Property" %>
<asp:TextBox ID="TxtProperty" runat="server" Columns="40" />（各属性值以 | 分隔）
