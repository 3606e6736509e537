<%@ Page Language="C#" MasterPageFile="~/Admin/Ssms/SsmsGuide.master" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.TestSubjectsGuide" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CphTitle" runat="server">考试科目管理</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="CphSubMenu" runat="server">
    <ul><li><a href="TestSubjectsManager.aspx" target="main_right">考试科目管理</a></li></ul>
</asp:Content>
