<%@ Page Language="C#" MasterPageFile="~/Admin/Ssms/SsmsGuide.master" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.TargetScoreGuide" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CphTitle" runat="server">目标成绩管理</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="CphSubMenu" runat="server">
    <ul><li><a href="TargetScore.aspx?Action=Add" target="main_right">录入目标分数</a></li><li><a href="TargetScoreManager.aspx" target="main_right">目标成绩管理</a></li><li><a href="PrintTargetScore.aspx" target="main_right">打印目标成绩</a></li></ul>
</asp:Content>
