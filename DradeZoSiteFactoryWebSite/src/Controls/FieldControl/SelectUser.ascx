<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.FieldControl.SelectUser" %>
<%@ Register TagPrefix="uc" TagName="FloatingDialog" Src="~/Controls/FloatingDialog.ascx" %>
<asp:TextBox ID="TxtSelectUser" runat="server" />
<pec:ExtendedLiteral ID="ELtrSelectUser" runat="server" />
<uc:FloatingDialog ID="FdSelectUser" runat="server" />
<pe:RequiredFieldValidator ID="ReqTxtKeyWord" runat="server" ControlToValidate="TxtSelectUser" ErrorMessage="会员名不能为空" Visible="false" />
