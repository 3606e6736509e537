<%@ Page Language="C#" MasterPageFile="~/Admin/GuideMaster.Master" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.User.UserGroupGuide" Title="会员组管理" %>
<asp:Content ID="Title" ContentPlaceHolderID="CphTitle" runat="server">会员组管理</asp:Content>
<asp:Content ID="SubMenu" ContentPlaceHolderID="CphSubMenu" runat="server">
    <ul>
        <li><pec:ExtendedAnchor ID="EahUserGroupsManage" runat="server" HRef="UserGroupManage.aspx" Target="main_right">会员组管理</pec:ExtendedAnchor></li>
        <li><pec:ExtendedAnchor ID="EahUserGroupsAdd" runat="server" HRef="UserGroup.aspx?Action=Add" Target="main_right">添加会员组</pec:ExtendedAnchor></li>
    </ul>
</asp:Content>
