<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.FieldControl.DateTimeType" %>
<asp:RadioButton ID="Rad1" runat="server" GroupName="UpdateTime" Text="保持原时间" />
<asp:RadioButton ID="Rad2" runat="server" GroupName="UpdateTime" Text="使用选择的时间" Checked="true" />
<pe:DatePicker ID="PickDate" runat="server" />
<pe:RequiredFieldValidator ID="ReqPickDate" runat="server" ControlToValidate="PickDate" Visible="false" Display="Dynamic" ErrorMessage="请选择时间" />
<asp:HiddenField ID="HdnUpdateTime" runat="server" />
