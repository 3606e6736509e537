<%@ Page Language="C#" MasterPageFile="~/Admin/GuideMaster.Master" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.User.UserExpLogGuide" Title="积分记录" %>
<asp:Content ID="Title" ContentPlaceHolderID="CphTitle" runat="server">积分记录</asp:Content>
<asp:Content ID="SubMenu" ContentPlaceHolderID="CphSubMenu" runat="server">
    <ul>
        <li><a href="UserExpLog.aspx" target="main_right">所有记录</a></li>
    </ul>
</asp:Content>
