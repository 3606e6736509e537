<%@ Page Language="C#" MasterPageFile="~/Admin/GuideMaster.Master" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Promotion.CommissionDetailGuide" Title="订单佣金明细" %>
<asp:Content ID="Title" ContentPlaceHolderID="CphTitle" runat="server">订单佣金明细</asp:Content>
<asp:Content ID="SubMenu" ContentPlaceHolderID="CphSubMenu" runat="server">
    <ul>
        <li><a href="CommissionDetail.aspx" target="main_right">所有佣金</a></li>
        <li><a href="CommissionDetail.aspx?ListType=10" target="main_right">最近十天</a></li>
        <li><a href="CommissionDetail.aspx?ListType=11" target="main_right">最近一个月</a></li>
    </ul>
    推广人：<input type="text" id="UserName" />
    <input type="button" value="搜索" onclick="window.open('CommissionDetail.aspx?ListType=1&amp;KeyWord=' + encodeURIComponent(document.getElementById('UserName').value), 'main_right');" /><br />
    商品名称：<input type="text" id="ProductName" />
    <input type="button" value="搜索" onclick="window.open('CommissionDetail.aspx?ListType=2&amp;KeyWord=' + encodeURIComponent(document.getElementById('ProductName').value), 'main_right');" /><br />
    交易日期：<pe:DatePicker ID="Dpk" runat="server" />
    <pe:RegexValidator ID="Vdate" runat="server" ControlToValidate="Dpk" ValidateType="Date" ErrorMessage="请输入正确的日期" Display="Dynamic" />
    <input type="button" value="搜索" onclick="if (Page_ClientValidate()) window.open('CommissionDetail.aspx?ListType=3&amp;KeyWord=' + encodeURIComponent(document.getElementById('<%= Dpk.ClientID %>').value), 'main_right');" />
</asp:Content>
