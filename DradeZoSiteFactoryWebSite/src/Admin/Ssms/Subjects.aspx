<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.Subjects" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>科目信息</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <h3><pe:AlternateLiteral ID="AltrTitle" runat="server" Text="添加科目" AlternateText="修改科目" /></h3>
        <p>科目名称：<asp:TextBox ID="TxtSubject" runat="server" TextMode="MultiLine" Rows="5" />
            <pe:RequiredFieldValidator ID="ValrSubjectName" runat="server" ControlToValidate="TxtSubject" Display="Dynamic" ErrorMessage="科目名称不能为空！" />
            （添加时每行一个科目，可一次添加多个；每个不超过20个字符）</p>
        <p>状态：<asp:RadioButtonList ID="RadlStatus" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="1" Selected="True">正开</asp:ListItem>
            <asp:ListItem Value="0">已停</asp:ListItem>
        </asp:RadioButtonList></p>
        <p><pe:AlternateButton ID="BtnSubmit" runat="server" Text="添加" AlternateText="保存修改" OnClick="BtnSubmit_Click" /></p>
        <ajaxToolkit:TabContainer ID="Tabs" runat="server">
            <ajaxToolkit:TabPanel ID="TabPanel" runat="server" HeaderText="说明">
                <ContentTemplate>停用的科目不能再用于发布考试和录入目标分数。</ContentTemplate>
            </ajaxToolkit:TabPanel>
        </ajaxToolkit:TabContainer>
    </form>
</body>
</html>
