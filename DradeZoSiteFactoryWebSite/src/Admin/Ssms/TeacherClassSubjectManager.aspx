<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.TeacherClassSubjectManager" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>任课管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <pe:ExtendedGridView ID="EgvSubjects" runat="server" DataSourceID="OdsSubjects" DataKeyNames="TeacherClassSubjectId"
            AutoGenerateColumns="false" AllowPaging="true" PageSize="20" EmptyDataText="还没有任课！"
            OnRowCommand="EgvSubjects_RowCommand" OnRowDataBound="EgvSubjects_RowDataBound">
            <Columns>
                <asp:TemplateField HeaderText="学校"><ItemTemplate><%# HttpUtility.HtmlEncode(ShowSchoolName(GetSchoolIdByGradeId(GetGradeIdByClassId((int)Eval("ClassId"))))) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="年级"><ItemTemplate><%# HttpUtility.HtmlEncode(ShowGradeName(GetGradeIdByClassId((int)Eval("ClassId")))) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="班级"><ItemTemplate><%# HttpUtility.HtmlEncode(ShowClassName((int)Eval("ClassId"))) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="科目"><ItemTemplate><%# HttpUtility.HtmlEncode(ShowSubjectName((int)Eval("SubjectId"))) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="任课教师"><ItemTemplate><%# HttpUtility.HtmlEncode(ShowTeacherName((int)Eval("TeacherId"))) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate><asp:LinkButton ID="LbtnDel" runat="server" Text="删除" CommandName="Del" CommandArgument='<%# Eval("TeacherClassSubjectId") %>' /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:HiddenField ID="hdnteacherId" runat="server" />
        <asp:ObjectDataSource ID="OdsSubjects" runat="server" TypeName="DradeZo.SiteFactory.Bll.Ssms.TeacherClassSubject" SelectMethod="GetList">
            <SelectParameters>
                <asp:Parameter Name="startRowIndexId" Type="Int32" DefaultValue="0" />
                <asp:Parameter Name="maxNumberRows" Type="Int32" DefaultValue="1000" />
                <asp:ControlParameter Name="teacherId" ControlID="hdnteacherId" PropertyName="Value" Type="Int32" DefaultValue="-1" />
            </SelectParameters>
        </asp:ObjectDataSource>
    </form>
</body>
</html>
