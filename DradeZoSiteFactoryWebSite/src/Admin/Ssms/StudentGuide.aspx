<%@ Page Language="C#" MasterPageFile="~/Admin/Ssms/SsmsGuide.master" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.StudentGuide" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CphTitle" runat="server">学生管理</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="CphSubMenu" runat="server">
    <ul><li><a href="StudentManager.aspx" target="main_right">全部学生</a></li></ul>
</asp:Content>
