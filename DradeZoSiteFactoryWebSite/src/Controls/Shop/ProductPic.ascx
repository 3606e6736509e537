<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.Shop.ProductPic" %>
商品图片：<asp:TextBox ID="TxtProductPic" runat="server" MaxLength="255" Columns="40" />
缩略图：<asp:TextBox ID="TxtProductThumb" runat="server" MaxLength="255" Columns="40" />（上传目录中的路径；缩略图为空时用商品图片）
