<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.FieldControl.MoneyType" %>
<asp:TextBox ID="TxtMoney" runat="server" Columns="10" />
<asp:RequiredFieldValidator ID="ReqTxtMoney" runat="server" ControlToValidate="TxtMoney" ErrorMessage="不能为空" Display="Dynamic" />
<asp:CompareValidator ID="ValcTxtMoney" runat="server" ControlToValidate="TxtMoney" Operator="DataTypeCheck" Type="Currency" ErrorMessage="请输入金额" Display="Dynamic" />
