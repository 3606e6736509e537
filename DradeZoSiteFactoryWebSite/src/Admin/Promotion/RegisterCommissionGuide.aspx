<%@ Page Language="C#" MasterPageFile="~/Admin/GuideMaster.Master" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Promotion.RegisterCommissionGuide" Title="注册佣金明细" %>
<asp:Content ID="Title" ContentPlaceHolderID="CphTitle" runat="server">注册佣金明细</asp:Content>
<asp:Content ID="SubMenu" ContentPlaceHolderID="CphSubMenu" runat="server">
    <ul>
        <li><a href="RegisterCommission.aspx" target="main_right">所有注册佣金</a></li>
        <li><a href="RegisterCommission.aspx?ListType=10" target="main_right">最近十天</a></li>
        <li><a href="RegisterCommission.aspx?ListType=11" target="main_right">最近一个月</a></li>
    </ul>
    <select id="ListType">
        <option value="1">推广人</option>
        <option value="2">注册会员</option>
    </select>
    <input type="text" id="KeyWord" />
    <input type="button" value="搜索" onclick="window.open('RegisterCommission.aspx?ListType=' + document.getElementById('ListType').value + '&amp;KeyWord=' + encodeURIComponent(document.getElementById('KeyWord').value), 'main_right');" /><br />
    注册日期：<pe:DatePicker ID="Dpk" runat="server" />
    <pe:RegexValidator ID="Vdate" runat="server" ControlToValidate="Dpk" ValidateType="Date" ErrorMessage="请输入正确的日期" Display="Dynamic" />
    <input type="button" value="搜索" onclick="if (Page_ClientValidate()) window.open('RegisterCommission.aspx?ListType=3&amp;KeyWord=' + encodeURIComponent(document.getElementById('<%= Dpk.ClientID %>').value), 'main_right');" />
</asp:Content>
