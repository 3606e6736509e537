<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.FieldControl.SpecialType" %>
<asp:ListBox ID="LstSpecial" runat="server" SelectionMode="Multiple" Rows="4" DataTextField="SpecialName" DataValueField="SpecialId" />
