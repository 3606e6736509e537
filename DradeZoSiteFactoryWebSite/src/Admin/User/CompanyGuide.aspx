<%@ Page Language="C#" MasterPageFile="~/Admin/GuideMaster.Master" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.User.CompanyGuide" Title="企业管理" %>
<asp:Content ID="Title" ContentPlaceHolderID="CphTitle" runat="server">企业管理</asp:Content>
<asp:Content ID="SubMenu" ContentPlaceHolderID="CphSubMenu" runat="server">
    <ul>
        <li><a href="CompanyManage.aspx" target="main_right">企业管理</a></li>
    </ul>
</asp:Content>
