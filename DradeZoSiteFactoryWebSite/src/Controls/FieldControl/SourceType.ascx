<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.FieldControl.SourceType" %>
<%@ Register TagPrefix="uc" TagName="FloatingDialog" Src="~/Controls/FloatingDialog.ascx" %>
<asp:TextBox ID="TxtSource" runat="server" />
<pec:ExtendedLiteral ID="ELtrSource" runat="server" />
<uc:FloatingDialog ID="FloatingDialog" runat="server" />
<pe:RequiredFieldValidator ID="ReqSocTxtSource" runat="server" ControlToValidate="TxtSource" ErrorMessage="来源不能为空" Visible="false" />
