<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ComplainSearch" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>投诉高级搜索</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <p>客户：<asp:TextBox ID="TxtClient" runat="server" /> 首问接待人：<asp:TextBox ID="TxtFirstReceiver" runat="server" /></p>
        <p>处理人：<asp:TextBox ID="TxtProcessor" runat="server" /> 回访人：<asp:TextBox ID="TxtConfirm" runat="server" /></p>
        <p>主题：<asp:TextBox ID="TxtTitle" runat="server" /></p>
        <p>状态：<asp:RadioButtonList ID="RadlStatus" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Value="-1" Selected="True">所有状态</asp:ListItem><asp:ListItem Value="0">未处理</asp:ListItem><asp:ListItem Value="1">处理中</asp:ListItem>
            <asp:ListItem Value="2">已处理</asp:ListItem><asp:ListItem Value="3">已回访</asp:ListItem></asp:RadioButtonList></p>
        <p>投诉类型：<asp:RadioButtonList ID="RadlComplainType" runat="server" RepeatDirection="Horizontal" /></p>
        <p>投诉方式：<asp:RadioButtonList ID="RadlComplainMode" runat="server" RepeatDirection="Horizontal" /></p>
        <p>紧急程度：<asp:RadioButtonList ID="RadlMagnitudeOfExigence" runat="server" RepeatDirection="Horizontal" /></p>
        <p>回访评分：<asp:RadioButtonList ID="RadlConfirmScore" runat="server" RepeatDirection="Horizontal" /></p>
        <p>投诉时间：<pe:DatePicker ID="DpkComlainBeginTime" runat="server" /> 至 <pe:DatePicker ID="DpkComplainEndTime" runat="server" />
            <asp:CompareValidator ID="ValcComlainBeginTime" runat="server" ControlToValidate="DpkComplainEndTime" ControlToCompare="DpkComlainBeginTime" Operator="GreaterThanEqual" Type="Date" Display="Dynamic" ErrorMessage="结束时间不能早于开始时间！" />
            <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="DpkComlainBeginTime" Operator="DataTypeCheck" Type="Date" Display="Dynamic" ErrorMessage="请输入日期！" /></p>
        <p>处理时间：<pe:DatePicker ID="DpkProcessBeginTime" runat="server" /> 至 <pe:DatePicker ID="DpkProcessEndTime" runat="server" />
            <asp:CompareValidator ID="CompareValidator2" runat="server" ControlToValidate="DpkProcessEndTime" ControlToCompare="DpkProcessBeginTime" Operator="GreaterThanEqual" Type="Date" Display="Dynamic" ErrorMessage="结束时间不能早于开始时间！" />
            <asp:CompareValidator ID="CompareValidator3" runat="server" ControlToValidate="DpkProcessBeginTime" Operator="DataTypeCheck" Type="Date" Display="Dynamic" ErrorMessage="请输入日期！" /></p>
        <p>回访时间：<pe:DatePicker ID="DpkConfirmBeginTime" runat="server" /> 至 <pe:DatePicker ID="DpkConfirmEndTime" runat="server" />
            <asp:CompareValidator ID="CompareValidator4" runat="server" ControlToValidate="DpkConfirmEndTime" ControlToCompare="DpkConfirmBeginTime" Operator="GreaterThanEqual" Type="Date" Display="Dynamic" ErrorMessage="结束时间不能早于开始时间！" />
            <asp:CompareValidator ID="CompareValidator5" runat="server" ControlToValidate="DpkConfirmBeginTime" Operator="DataTypeCheck" Type="Date" Display="Dynamic" ErrorMessage="请输入日期！" /></p>
        <p><asp:Button ID="BtnSearch" runat="server" Text="搜索" OnClick="BtnSearch_Click" PostBackUrl="ComplainManage.aspx" /></p>
    </form>
</body>
</html>
