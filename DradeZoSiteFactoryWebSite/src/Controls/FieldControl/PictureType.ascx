<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.FieldControl.PictureType" %>
<asp:TextBox ID="TxtPicUrl" runat="server" Columns="50" />
<asp:RequiredFieldValidator ID="ReqTxtPicUrl" runat="server" ControlToValidate="TxtPicUrl" ErrorMessage="请填写图片地址" Display="Dynamic" />
