<%@ Page Language="C#" MasterPageFile="~/Admin/GuideMaster.Master" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.User.PointLogGuide" Title="点券记录" %>
<asp:Content ID="Title" ContentPlaceHolderID="CphTitle" runat="server"><pec:ShowPointName ID="ShowPointName3" runat="server" />记录</asp:Content>
<asp:Content ID="SubMenu" ContentPlaceHolderID="CphSubMenu" runat="server">
    <ul>
        <li><a href="PointLog.aspx" target="main_right">所有记录</a></li>
    </ul>
    按日期查看：<pe:DatePicker ID="Dpk" runat="server" />
    <pe:RegexValidator ID="Vdate" runat="server" ControlToValidate="Dpk" ValidateType="Date" ErrorMessage="请输入正确的日期" Display="Dynamic" />
    <input type="button" value="查看" onclick="if (Page_ClientValidate()) window.open('PointLog.aspx?SearchType=10&amp;Field=2&amp;KeyWord=' + encodeURIComponent(document.getElementById('<%= Dpk.ClientID %>').value), 'main_right');" />
</asp:Content>
