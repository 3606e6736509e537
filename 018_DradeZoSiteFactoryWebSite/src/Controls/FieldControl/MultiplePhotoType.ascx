<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.FieldControl.MultiplePhotoType" %>
<asp:TextBox ID="TxtPhotos" runat="server" TextMode="MultiLine" Rows="4" Columns="50" />
<asp:RequiredFieldValidator ID="ReqTxtPhotos" runat="server" ControlToValidate="TxtPhotos" ErrorMessage="请填写图片地址" Display="Dynamic" />
<br />每行一张图片：说明|地址
