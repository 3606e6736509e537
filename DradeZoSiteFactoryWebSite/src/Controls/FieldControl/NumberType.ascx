<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.FieldControl.NumberType" %>
<asp:TextBox ID="TxtNumber" runat="server" Columns="10" />
<asp:RequiredFieldValidator ID="ReqTxtNumber" runat="server" ControlToValidate="TxtNumber" ErrorMessage="不能为空" Display="Dynamic" />
<asp:CompareValidator ID="ValcTxtNumber" runat="server" ControlToValidate="TxtNumber" Operator="DataTypeCheck" Type="Integer" ErrorMessage="请输入整数" Display="Dynamic" />
