<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.FieldControl.TemplateType" %>
<pec:TemplateSelectControl ID="FscTemplate" runat="server" />
<pe:RequiredFieldValidator ID="ReqFscTemplate" runat="server" ControlToValidate="FscTemplate$TxtTemplate" ErrorMessage="请选择模板" Display="Dynamic" Visible="false" />
