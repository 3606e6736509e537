<%@ Page Language="C#" MasterPageFile="~/Admin/GuideMaster.Master" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Promotion.AccountGuide" Title="推广会员帐户" %>
<asp:Content ID="Title" ContentPlaceHolderID="CphTitle" runat="server">推广会员帐户</asp:Content>
<asp:Content ID="SubMenu" ContentPlaceHolderID="CphSubMenu" runat="server">
    <ul>
        <li><a href="AccountManage.aspx" target="main_right">所有帐户</a></li>
    </ul>
    <select id="KeyType">
        <option value="0">银行帐号</option>
        <option value="1">用户名</option>
        <option value="2">户名</option>
        <option value="3">银行名</option>
    </select>
    <input type="text" id="KeyWords" />
    <input type="button" value="搜索" onclick="window.open('AccountManage.aspx?keyType=' + document.getElementById('KeyType').value + '&amp;keyWords=' + encodeURIComponent(document.getElementById('KeyWords').value), 'main_right');" />
</asp:Content>
