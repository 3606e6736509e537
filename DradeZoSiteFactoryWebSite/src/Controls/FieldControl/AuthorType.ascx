<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.FieldControl.AuthorType" %>
<asp:TextBox ID="TxtAuthor" runat="server" />
<pec:ExtendedLiteral ID="ELtrAuthor" runat="server" />
<pem:FloatDivDialog ID="FloatingDialog" runat="server" />
<pe:RequiredFieldValidator ID="ReqAuthor" runat="server" ControlToValidate="TxtAuthor" ErrorMessage="作者不能为空" Visible="false" />
