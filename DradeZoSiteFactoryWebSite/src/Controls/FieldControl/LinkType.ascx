<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.FieldControl.LinkType" %>
<asp:TextBox ID="TxtLinkUrl" runat="server" Columns="50" />
<asp:RequiredFieldValidator ID="ReqTxtLinkUrl" runat="server" ControlToValidate="TxtLinkUrl" ErrorMessage="不能为空" Display="Dynamic" />
