<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.FieldControl.Trademark" %>
<%@ Register TagPrefix="uc" TagName="FloatingDialog" Src="~/Controls/FloatingDialog.ascx" %>
<asp:TextBox ID="TxtTrademark" runat="server" />
<pec:ExtendedLiteral ID="ELtrTrademark" runat="server" />
<uc:FloatingDialog ID="FloatingDialog" runat="server" Title="选择品牌" />
<pe:RequiredFieldValidator ID="ReqTmcTrademark" runat="server" ControlToValidate="TxtTrademark" Display="Dynamic" ErrorMessage="品牌不能为空！" Visible="false" />
