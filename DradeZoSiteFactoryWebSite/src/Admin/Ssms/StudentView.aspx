<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.StudentView" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>查看学生</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <table border="1">
            <tr><td>学校</td><td><asp:Label ID="LblSchoolName" runat="server" /></td><td>年级</td><td><asp:Label ID="LblGradeName" runat="server" /></td></tr>
            <tr><td>班级</td><td><asp:Label ID="LblClassName" runat="server" /><asp:Label ID="LblServiceTermUnit" runat="server" /></td><td>学号</td><td><asp:Label ID="LblSchoolNum" runat="server" /></td></tr>
            <tr><td>姓名</td><td><asp:Label ID="LblStudentName" runat="server" /></td><td>性别</td><td><asp:Label ID="LblSex" runat="server" /></td></tr>
            <tr><td>民族</td><td><asp:Label ID="LblFolk" runat="server" /></td><td>籍贯</td><td><asp:Label ID="LblPlace" runat="server" /></td></tr>
            <tr><td>政治面貌</td><td><asp:Label ID="LblPolitics" runat="server" /></td><td>出生日期</td><td><asp:Label ID="LblBirthday" runat="server" /></td></tr>
            <tr><td>家长姓名</td><td><asp:Label ID="LblHousemaster" runat="server" /></td><td>入学日期</td><td><asp:Label ID="LblEnrollment" runat="server" /></td></tr>
            <tr><td>家庭地址</td><td><asp:Label ID="LblHouseAddress" runat="server" /></td><td>联系电话</td><td><asp:Label ID="LblTelNum" runat="server" /></td></tr>
            <tr><td>备注</td><td colspan="3"><asp:Label ID="LblRemark" runat="server" /></td></tr>
        </table>
        <p><asp:Button ID="btnreturn" runat="server" Text="返回" OnClick="btnreturn_Click" />
            <pec:ExtendedButton ID="BtnPrint" runat="server" Text="打印" OnClientClick="window.print();return false;" /></p>
    </form>
</body>
</html>
