<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.FieldControl.KeywordType" %>
<%@ Register TagPrefix="uc" TagName="FloatingDialog" Src="~/Controls/FloatingDialog.ascx" %>
<asp:TextBox ID="TxtKeyWord" runat="server" Columns="50" />
<pec:ExtendedLiteral ID="LitArrKeyWords" runat="server" />
<uc:FloatingDialog ID="FloatingDialog" runat="server" />
<pec:ExtendedLiteral ID="LitAuotGetKeyword" runat="server" />
<pe:RequiredFieldValidator ID="ReqTxtKeyWord" runat="server" ControlToValidate="TxtKeyWord" ErrorMessage="关键字不能为空" Visible="false" />
