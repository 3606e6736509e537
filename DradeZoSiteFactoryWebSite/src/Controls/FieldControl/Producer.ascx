<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.FieldControl.Producer" %>
<%@ Register TagPrefix="uc" TagName="FloatingDialog" Src="~/Controls/FloatingDialog.ascx" %>
<asp:TextBox ID="TxtProducer" runat="server" />
<pec:ExtendedLiteral ID="ELtrProducer" runat="server" />
<uc:FloatingDialog ID="FloatingDialog" runat="server" Title="选择厂商" />
<pe:RequiredFieldValidator ID="ReqPrcTxtProducer" runat="server" ControlToValidate="TxtProducer" Display="Dynamic" ErrorMessage="厂商不能为空！" Visible="false" />
