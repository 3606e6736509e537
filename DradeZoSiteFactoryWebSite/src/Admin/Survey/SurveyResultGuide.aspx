<%@ Page Language="C#" MasterPageFile="~/Admin/GuideMaster.Master" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Survey.SurveyResultGuide" Title="问卷调查" %>
<asp:Content ID="Title" ContentPlaceHolderID="CphTitle" runat="server">问卷调查</asp:Content>
<asp:Content ID="SubMenu" ContentPlaceHolderID="CphSubMenu" runat="server">
    <ul>
        <li><a href="SurveyManage.aspx" target="main_right">问卷管理</a></li>
        <li><a href="ShowCountData.aspx" target="main_right">调查结果</a></li>
    </ul>
</asp:Content>
