<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.FieldControl.ContentType" %>
<asp:TextBox ID="TxtContent" runat="server" TextMode="MultiLine" Rows="15" Columns="80" />
<asp:RequiredFieldValidator ID="ReqTxtContent" runat="server" ControlToValidate="TxtContent" ErrorMessage="不能为空" Display="Dynamic" />
