<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.SelectAgent" %>
<asp:TextBox ID="TxtAgentName" runat="server" Columns="20" MaxLength="50" />
<asp:CustomValidator ID="ValxAgentName" runat="server" ControlToValidate="TxtAgentName" Display="Dynamic" ErrorMessage="代理商不存在！" OnServerValidate="ValxAgentName_ServerValidate" />
