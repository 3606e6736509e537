<%@ Page Language="C#" MasterPageFile="~/Admin/Ssms/SsmsGuide.master" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.ScoreGuide" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CphTitle" runat="server">成绩管理</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="CphSubMenu" runat="server">
    <ul><li><a href="Score.aspx?Action=Add" target="main_right">成绩录入</a></li><li><a href="ScoreImport.aspx" target="main_right">成绩导入</a></li><li><a href="ScoreManager.aspx" target="main_right">成绩管理</a></li><li><a href="PrintScore.aspx" target="main_right">打印成绩</a></li></ul>
</asp:Content>
