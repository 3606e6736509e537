<%@ Page Language="C#" MasterPageFile="~/Admin/GuideMaster.Master" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Promotion.PromotionSettingGuide" Title="推广设置" %>
<asp:Content ID="Title" ContentPlaceHolderID="CphTitle" runat="server">推广设置</asp:Content>
<asp:Content ID="SubMenu" ContentPlaceHolderID="CphSubMenu" runat="server">
    <ul>
        <li><a href="PromotionSetting.aspx" target="main_right">推广参数设置</a></li>
    </ul>
</asp:Content>
