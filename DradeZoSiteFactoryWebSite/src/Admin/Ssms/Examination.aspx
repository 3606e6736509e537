<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.Examination" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>考试信息</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <h3><pe:AlternateLiteral ID="AltrTitle" runat="server" Text="发布考试" AlternateText="修改考试" /></h3>
        <p>考试名称：<asp:TextBox ID="TxtTestName" runat="server" MaxLength="100" />
            <pe:RequiredFieldValidator ID="Valrtestname" runat="server" ControlToValidate="TxtTestName" Display="Dynamic" ErrorMessage="考试名称不能为空！" /></p>
        <p>考试说明：<asp:TextBox ID="TxtDescription" runat="server" TextMode="MultiLine" Rows="3" Columns="50" /></p>
        <div>考试科目：<asp:Panel ID="Panel1" runat="server" /> <a href="SubjectsManager.aspx?result=1">科目管理</a></div>
        <p><input id="ChkIslocked" type="checkbox" runat="server" /><label for="ChkIslocked">锁定（锁定的考试不能录入成绩）</label></p>
        <p><pe:AlternateButton ID="AddTest" runat="server" Text="发布" AlternateText="保存修改" OnClick="AddTest_Click" /></p>
    </form>
</body>
</html>
