<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.FieldControl.ColorType" %>
<pe:ColorPicker ID="PickColor" runat="server" />
<pe:RequiredFieldValidator ID="ReqPickColor" runat="server" ControlToValidate="PickColor" Visible="false" Display="Dynamic" ErrorMessage="请选择颜色" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="PickColor" ValidationExpression="#[0-9a-fA-F]{6}" Display="Dynamic" ErrorMessage="颜色的格式为 #RRGGBB" />
