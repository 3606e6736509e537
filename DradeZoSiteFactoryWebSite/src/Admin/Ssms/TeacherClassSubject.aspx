<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.TeacherClassSubject" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>任课设置</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:Repeater ID="RptClass" runat="server" DataSourceID="OdsClass" OnItemDataBound="RptClass_ItemDataBound">
            <ItemTemplate>
                <h4><%# HttpUtility.HtmlEncode(Eval("ClassName")) %><asp:HiddenField ID="hdnclassId" runat="server" Value='<%# Eval("ClassId") %>' /></h4>
                <asp:Repeater ID="RptTCSubject" runat="server" DataSource='<%# OdsSubject.Select() %>'>
                    <HeaderTemplate><table border="1"><tr><th>科目</th><th>任课教师</th></tr></HeaderTemplate>
                    <ItemTemplate>
                        <tr><td><%# HttpUtility.HtmlEncode(Eval("SubjectName")) %><asp:HiddenField ID="hdnsubjectId" runat="server" Value='<%# Eval("SubjectId") %>' /></td>
                            <td><asp:DropDownList ID="dropTeacherName" runat="server" DataTextField="TeacherName" DataValueField="TeacherId" /></td></tr>
                    </ItemTemplate>
                    <FooterTemplate></table></FooterTemplate>
                </asp:Repeater>
            </ItemTemplate>
        </asp:Repeater>
        <asp:ObjectDataSource ID="OdsClass" runat="server" TypeName="DradeZo.SiteFactory.Bll.Ssms.StudentClass" SelectMethod="GetClassNameByGradeId">
            <SelectParameters>
                <asp:QueryStringParameter Name="gradeId" QueryStringField="GradeId" Type="Int32" DefaultValue="-1" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <asp:ObjectDataSource ID="OdsSubject" runat="server" TypeName="DradeZo.SiteFactory.Bll.Ssms.Subject" SelectMethod="GetList">
            <SelectParameters>
                <asp:Parameter Name="startRowIndexId" Type="Int32" DefaultValue="0" />
                <asp:Parameter Name="maxNumberRows" Type="Int32" DefaultValue="1000" />
                <asp:Parameter Name="status" Type="Int32" DefaultValue="1" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <asp:ObjectDataSource ID="OdsTeacher" runat="server" TypeName="DradeZo.SiteFactory.Bll.Ssms.Teacher" SelectMethod="GetList">
            <SelectParameters>
                <asp:Parameter Name="startRowIndexId" Type="Int32" DefaultValue="0" />
                <asp:Parameter Name="maxNumberRows" Type="Int32" DefaultValue="1000" />
                <asp:QueryStringParameter Name="schoolId" QueryStringField="SchoolId" Type="Int32" DefaultValue="-1" />
                <asp:Parameter Name="keyword" Type="String" DefaultValue="" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <p><asp:Button ID="BtnSaveteacherclass" runat="server" Text="保存任课" OnClick="BtnSaveteacherclass_Click" />
            <asp:Label ID="lblSucMsg" runat="server" ForeColor="Green" /></p>
        <div id="erromsg" runat="server"></div>
    </form>
</body>
</html>
