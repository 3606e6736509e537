<%@ Page Language="C#" MasterPageFile="~/Admin/Ssms/SsmsGuide.master" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.TeacherClassSubjectGuide" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CphTitle" runat="server">任课管理</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="CphSubMenu" runat="server">
    <ul><li><a href="TeacherClassSubjectManager.aspx" target="main_right">任课管理</a></li></ul>
</asp:Content>
