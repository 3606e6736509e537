<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.FieldControl.DownServerType" %>
<pem:DownServerControl ID="TxtDownServer" runat="server" />
<pe:RequiredFieldValidator ID="ReqTxtDownServer" runat="server" ControlToValidate="TxtDownServer" Visible="false" Display="Dynamic" ErrorMessage="请输入下载服务器" />
