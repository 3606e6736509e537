<%@ Page Language="C#" MasterPageFile="~/Admin/Ssms/SsmsGuide.master" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.ExaminationGuide" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CphTitle" runat="server">考试管理</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="CphSubMenu" runat="server">
    <ul><li><a href="Examination.aspx?Action=Add" target="main_right">发布考试</a></li><li><a href="ExaminationManager.aspx" target="main_right">考试管理</a></li></ul>
</asp:Content>
