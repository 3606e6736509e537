<%@ Page Language="C#" MasterPageFile="~/Admin/GuideMaster.Master" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.User.ValidLogGuide" Title="有效期记录" %>
<asp:Content ID="Title" ContentPlaceHolderID="CphTitle" runat="server">有效期记录</asp:Content>
<asp:Content ID="SubMenu" ContentPlaceHolderID="CphSubMenu" runat="server">
    <ul>
        <li><a href="ValidLog.aspx" target="main_right">所有有效期记录</a></li>
    </ul>
    按日期查看：<pe:DatePicker ID="Dpk" runat="server" />
    <pe:DateValidator ID="Vdate" runat="server" ControlToValidate="Dpk" ErrorMessage="请输入正确的日期" Display="Dynamic" />
    <input type="button" value="查看" onclick="if (Page_ClientValidate()) window.open('ValidLog.aspx?SearchType=10&amp;Field=2&amp;KeyWord=' + encodeURIComponent(document.getElementById('<%= Dpk.ClientID %>').value), 'main_right');" />
</asp:Content>
