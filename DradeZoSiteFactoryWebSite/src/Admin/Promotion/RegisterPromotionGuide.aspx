<%@ Page Language="C#" MasterPageFile="~/Admin/GuideMaster.Master" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Promotion.RegisterPromotionGuide" Title="推广注册" %>
<asp:Content ID="Title" ContentPlaceHolderID="CphTitle" runat="server">推广注册</asp:Content>
<asp:Content ID="SubMenu" ContentPlaceHolderID="CphSubMenu" runat="server">
    <ul>
        <li><a href="RegisterPromotion.aspx" target="main_right">所有推广注册</a></li>
        <li><a href="RegisterPromotion.aspx?ListType=12" target="main_right">未审核</a></li>
        <li><a href="RegisterPromotion.aspx?ListType=13" target="main_right">已审核</a></li>
        <li><a href="RegisterPromotion.aspx?ListType=10" target="main_right">最近十天</a></li>
        <li><a href="RegisterPromotion.aspx?ListType=11" target="main_right">最近一个月</a></li>
    </ul>
</asp:Content>
