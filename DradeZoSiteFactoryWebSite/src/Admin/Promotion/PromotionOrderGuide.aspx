<%@ Page Language="C#" MasterPageFile="~/Admin/GuideMaster.Master" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Promotion.PromotionOrderGuide" Title="推广订单" %>
<asp:Content ID="Title" ContentPlaceHolderID="CphTitle" runat="server">推广订单</asp:Content>
<asp:Content ID="SubMenu" ContentPlaceHolderID="CphSubMenu" runat="server">
    <ul>
        <li><a href="PromotionOrder.aspx" target="main_right">所有推广订单</a></li>
        <li><a href="PromotionOrder.aspx?ListType=10" target="main_right">最近十天的订单</a></li>
        <li><a href="PromotionOrder.aspx?ListType=11" target="main_right">最近一个月的订单</a></li>
    </ul>
    <select id="ListType">
        <option value="1">推广人</option>
        <option value="2">订单编号</option>
    </select>
    <input type="text" id="KeyWord" />
    <input type="button" value="搜索" onclick="window.open('PromotionOrder.aspx?ListType=' + document.getElementById('ListType').value + '&amp;KeyWord=' + encodeURIComponent(document.getElementById('KeyWord').value), 'main_right');" />
</asp:Content>
