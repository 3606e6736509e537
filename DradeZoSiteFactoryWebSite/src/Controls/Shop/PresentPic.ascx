<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.Shop.PresentPic" %>
商品图片：<asp:TextBox ID="TxtPresentPic" runat="server" MaxLength="255" Columns="40" />
缩略图：<asp:TextBox ID="TxtPresentThumb" runat="server" MaxLength="255" Columns="40" />（上传目录中的路径；缩略图为空时用商品图片）
