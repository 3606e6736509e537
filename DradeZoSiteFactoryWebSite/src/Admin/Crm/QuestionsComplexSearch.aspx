<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.QuestionsComplexSearch" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>问题高级搜索</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <p>问题类型：<asp:CheckBoxList ID="ChklQuestionType" runat="server" DataTextField="TypeName" DataValueField="TypeId" RepeatDirection="Horizontal" /></p>
        <p>问题难度：<asp:RadioButtonList ID="RadlScore" runat="server" RepeatDirection="Horizontal" /></p>
        <p>是否回复：<asp:RadioButtonList ID="RadlIsReply" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Value="2" Selected="True">不限</asp:ListItem><asp:ListItem Value="1">已回复</asp:ListItem><asp:ListItem Value="0">未回复</asp:ListItem></asp:RadioButtonList></p>
        <p>是否解决：<asp:RadioButtonList ID="RadlIsSolved" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Value="2" Selected="True">不限</asp:ListItem><asp:ListItem Value="1">已解决</asp:ListItem><asp:ListItem Value="0">未解决</asp:ListItem></asp:RadioButtonList></p>
        <p>是否公开：<asp:RadioButtonList ID="RadlIsPublc" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Value="2" Selected="True">不限</asp:ListItem><asp:ListItem Value="1">公开</asp:ListItem><asp:ListItem Value="0">不公开</asp:ListItem></asp:RadioButtonList></p>
        <p>分配给我的：<asp:RadioButtonList ID="RadlIsMine" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Value="2" Selected="True">不限</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></p>
        <p>问题标题：<asp:TextBox ID="TxtProblemTitle" runat="server" /></p>
        <p>提问时间：<pe:DatePicker ID="DpkBegin" runat="server" /> 至 <pe:DatePicker ID="DpkEnd" runat="server" /></p>
        <p>回复时间：<pe:DatePicker ID="DpkReplyBegin" runat="server" /> 至 <pe:DatePicker ID="DpkReplyEnd" runat="server" /></p>
        <p>提问人：<asp:TextBox ID="TxtProblemCreator" runat="server" /></p>
        <p>回复人：<asp:TextBox ID="TxtAdmin" runat="server" />
            <asp:DropDownList ID="DropAdmin" runat="server" DataTextField="AdminName" DataValueField="AdminName"
                onchange="document.getElementById('TxtAdmin').value=this.value=='0'?'':this.value;" /></p>
        <p><asp:Button ID="BtnSearch" runat="server" Text="搜索" OnClick="BtnSearch_Click" /></p>
    </form>
</body>
</html>
