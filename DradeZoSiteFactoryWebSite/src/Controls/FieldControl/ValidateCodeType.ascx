<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.FieldControl.ValidateCodeType" %>
<asp:TextBox ID="TxtValidateCode" runat="server" Columns="6" MaxLength="6" />
<pe:ValidateCode ID="VdcValidateCode" runat="server" />
<asp:RequiredFieldValidator ID="ReqValidateCode" runat="server" ControlToValidate="TxtValidateCode" ErrorMessage="请输入验证码" Display="Dynamic" Visible="false" />
<pe:ValidCodeValidator ID="ValidCodeValidator1" runat="server" ControlToValidate="TxtValidateCode" ErrorMessage="验证码错误" Display="Dynamic" />
