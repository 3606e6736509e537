<%@ Page Language="C#" MasterPageFile="~/Admin/GuideMaster.Master" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.User.BankrollItemListGuide" Title="资金明细" %>
<asp:Content ID="Title" ContentPlaceHolderID="CphTitle" runat="server">资金明细</asp:Content>
<asp:Content ID="SubMenu" ContentPlaceHolderID="CphSubMenu" runat="server">
    <ul>
        <li><a href="BankrollItemList.aspx" target="main_right">所有资金明细</a></li>
        <li><a href="BankrollItemList.aspx?SearchType=1" target="main_right">收入记录</a></li>
        <li><a href="BankrollItemList.aspx?SearchType=2" target="main_right">支出记录</a></li>
    </ul>
</asp:Content>
