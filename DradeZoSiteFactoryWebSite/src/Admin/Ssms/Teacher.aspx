<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.Teacher" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>教师信息</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <h3><pe:AlternateLiteral ID="AltrTitle" runat="server" Text="添加教师" AlternateText="修改教师" /></h3>
        <p>所属学校：<asp:Label ID="lblSchoolName" runat="server" /></p>
        <p>教师姓名：<asp:TextBox ID="TxtTeacherName" runat="server" TextMode="MultiLine" Rows="5" />
            <pe:RequiredFieldValidator ID="ValrTeacherName" runat="server" ControlToValidate="TxtTeacherName" Display="Dynamic" ErrorMessage="教师姓名不能为空！" />
            （添加时每行一个姓名，可一次添加多个教师）</p>
        <p><pe:AlternateButton ID="BtnSubmit" runat="server" Text="添加" AlternateText="保存修改" OnClick="BtnSubmit_Click" />
            <asp:Button ID="btnreturn" runat="server" Text="返回" CausesValidation="false" OnClick="btnreturn_Click" /></p>
    </form>
</body>
</html>
