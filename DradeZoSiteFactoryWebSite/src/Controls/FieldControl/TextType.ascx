<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.FieldControl.TextType" %>
<asp:TextBox ID="TxtSingleLine" runat="server" />
<asp:RequiredFieldValidator ID="ReqTxtSingleLine" runat="server" ControlToValidate="TxtSingleLine" ErrorMessage="不能为空" Display="Dynamic" />
