<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.StudentClass" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>班级信息</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <h3><pe:AlternateLiteral ID="AltrTitle" runat="server" Text="添加班级" AlternateText="修改班级" /></h3>
        <p>所属学校：<asp:Label ID="lblSchoolName" runat="server" /> 所属年级：<asp:Label ID="lblGradeName" runat="server" /></p>
        <p>班级名称：<asp:TextBox ID="TxtClassName" runat="server" MaxLength="100" />
            <pe:RequiredFieldValidator ID="ValrClassName" runat="server" ControlToValidate="TxtClassName" Display="Dynamic" ErrorMessage="班级名称不能为空！" /></p>
        <asp:UpdatePanel ID="UpdatePanel3" runat="server">
            <ContentTemplate>
                <p>班级编号：<asp:TextBox ID="TxtClassCode" runat="server" MaxLength="50" AutoPostBack="true" OnTextChanged="TxtClassCode_OnTextChanged" />
                    <pe:RequiredFieldValidator ID="ValrClassCode" runat="server" ControlToValidate="TxtClassCode" Display="Dynamic" ErrorMessage="班级编号不能为空！" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
        <p>班主任：<pec:CrmSelectControl ID="TeacherSelect" runat="server" /></p>
        <asp:UpdatePanel ID="UpdatePanel4" runat="server">
            <ContentTemplate>
                <p>学号前缀：<asp:TextBox ID="TxtClassnumberprefix" runat="server" MaxLength="50" /></p>
            </ContentTemplate>
            <Triggers><asp:AsyncPostBackTrigger ControlID="TxtClassCode" EventName="TextChanged" /></Triggers>
        </asp:UpdatePanel>
        <p><pe:AlternateButton ID="BtnSubmit" runat="server" Text="添加" AlternateText="保存修改" OnClick="BtnSubmit_Click" />
            <asp:Button ID="btnreturn" runat="server" Text="返回" CausesValidation="false" OnClick="btnreturn_Click" /></p>
    </form>
</body>
</html>
