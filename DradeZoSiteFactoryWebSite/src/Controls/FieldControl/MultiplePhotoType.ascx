<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.FieldControl.MultiplePhotoType" %>
<asp:TextBox ID="TxtPhotos" runat="server" TextMode="MultiLine" Rows="5" Columns="60" />（每行一张图片：名称|地址）
<pe:RequiredFieldValidator ID="ReqTxtPhotos" runat="server" ControlToValidate="TxtPhotos" Visible="false" Display="Dynamic" ErrorMessage="请添加图片" />
