<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ServiceSearch" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>服务高级搜索</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <p>客户名称：<asp:TextBox ID="TxtClientName" runat="server" /> 服务主题：<asp:TextBox ID="TxtServiceTitle" runat="server" /></p>
        <p>服务人员：<asp:TextBox ID="TxtProcessor" runat="server" /> 录入者：<asp:TextBox ID="TxtInputer" runat="server" /> 回访人：<asp:TextBox ID="TxtConfirmCaller" runat="server" /></p>
        <p>花费时间：<asp:DropDownList ID="DropTakeTime" runat="server" /></p>
        <p>服务类型：<asp:RadioButtonList ID="RadlServiceType" runat="server" RepeatDirection="Horizontal" /></p>
        <p>服务方式：<asp:RadioButtonList ID="RadlServiceMode" runat="server" RepeatDirection="Horizontal" /></p>
        <p>服务结果：<asp:RadioButtonList ID="RadlServiceResult" runat="server" RepeatDirection="Horizontal" /></p>
        <p>是否回访：<asp:RadioButtonList ID="RadlIsConfirm" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Value="-1" Selected="True">不限</asp:ListItem><asp:ListItem Value="1">已回访</asp:ListItem><asp:ListItem Value="0">未回访</asp:ListItem></asp:RadioButtonList></p>
        <p>客户评价：<asp:RadioButtonList ID="RadlConfirmScore" runat="server" RepeatDirection="Horizontal" /></p>
        <p>服务时间：<pe:DatePicker ID="DpkServiceBeginTime" runat="server" /> 至 <pe:DatePicker ID="DpkServiceEndTime" runat="server" /></p>
        <p>回访时间：<pe:DatePicker ID="DpkConfirmBeginTime" runat="server" /> 至 <pe:DatePicker ID="DpkConfirmEndTime" runat="server" /></p>
        <p><asp:Button ID="BtnSearch" runat="server" Text="搜索" OnClick="BtnSearch_Click" PostBackUrl="ServiceManage.aspx" /></p>
    </form>
</body>
</html>
