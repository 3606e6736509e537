<%@ Page Language="C#" MasterPageFile="~/Admin/Ssms/SsmsGuide.master" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.PrintScoreGuide" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CphTitle" runat="server">打印</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="CphSubMenu" runat="server">
    <ul><li><a href="PrintScore.aspx" target="main_right">打印成绩</a></li><li><a href="PrintStudent.aspx" target="main_right">打印学生信息</a></li><li><a href="PrintTargetScore.aspx" target="main_right">打印目标成绩</a></li></ul>
</asp:Content>
