<%@ Page Language="C#" MasterPageFile="~/Admin/Ssms/SsmsGuide.master" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.TeacherGuide" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CphTitle" runat="server">教师管理</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="CphSubMenu" runat="server">
    <ul><li><a href="TeacherManager.aspx" target="main_right">全部教师</a></li></ul>
</asp:Content>
