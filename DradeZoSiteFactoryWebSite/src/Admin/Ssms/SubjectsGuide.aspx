<%@ Page Language="C#" MasterPageFile="~/Admin/Ssms/SsmsGuide.master" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.SubjectsGuide" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CphTitle" runat="server">科目管理</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="CphSubMenu" runat="server">
    <ul><li><a href="Subjects.aspx?Action=Add" target="main_right">添加科目</a></li><li><a href="SubjectsManager.aspx" target="main_right">科目管理</a></li></ul>
</asp:Content>
