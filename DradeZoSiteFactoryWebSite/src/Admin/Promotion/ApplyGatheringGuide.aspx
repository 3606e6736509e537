<%@ Page Language="C#" MasterPageFile="~/Admin/GuideMaster.Master" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Promotion.ApplyGatheringGuide" Title="提取佣金申请" %>
<asp:Content ID="Title" ContentPlaceHolderID="CphTitle" runat="server">提取佣金申请</asp:Content>
<asp:Content ID="SubMenu" ContentPlaceHolderID="CphSubMenu" runat="server">
    <ul>
        <li><a href="ApplyGatheringLog.aspx" target="main_right">提现记录管理</a></li>
        <li><a href="PaymentAction.aspx?Id=0" target="main_right">给推广会员支付佣金</a></li>
    </ul>
    会员名：<input type="text" id="KeyWord" />
    <input type="button" value="搜索" onclick="window.open('ApplyGatheringLog.aspx?KeyWord=' + encodeURIComponent(document.getElementById('KeyWord').value), 'main_right');" />
</asp:Content>
