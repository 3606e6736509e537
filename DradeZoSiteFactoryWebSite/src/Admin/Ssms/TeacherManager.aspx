<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.TeacherManager" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>教师管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <pe:ExtendedGridView ID="EgvTeacherManager" runat="server" DataSourceID="OdsTeacher" DataKeyNames="TeacherId"
            AutoGenerateColumns="false" AutoGenerateCheckBoxColumn="true" AllowPaging="true" PageSize="20" EmptyDataText="还没有教师！"
            OnRowCommand="EgvTeacher_RowCommand" OnRowDataBound="EgvTeacher_RowDataBound">
            <Columns>
                <asp:BoundField DataField="TeacherId" HeaderText="ID" />
                <asp:BoundField DataField="TeacherName" HeaderText="教师姓名" />
                <asp:TemplateField HeaderText="所属学校"><ItemTemplate><%# HttpUtility.HtmlEncode(ShowSchoolName((int)Eval("SchoolId"))) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtnmodify" runat="server" Text="修改" />
                        <asp:LinkButton ID="LbtnDel" runat="server" Text="删除" CommandName="Del" CommandArgument='<%# Eval("TeacherId") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsTeacher" runat="server" TypeName="DradeZo.SiteFactory.Bll.Ssms.Teacher" SelectMethod="GetList">
            <SelectParameters>
                <asp:Parameter Name="startRowIndexId" Type="Int32" DefaultValue="0" />
                <asp:Parameter Name="maxNumberRows" Type="Int32" DefaultValue="1000" />
                <asp:QueryStringParameter Name="schoolId" QueryStringField="SchoolId" Type="Int32" DefaultValue="-1" />
                <asp:Parameter Name="keyword" Type="String" DefaultValue="" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <pec:ExtendedButton ID="EBtnBatchDelete" runat="server" Text="删除选中的教师" OnClick="EBtnBatchDelete_Click"
            OnClientClick="return confirm('删除教师的同时将会删除其所有任课,确定要删除选中的教师吗？');" />
        <asp:Button ID="btnAddTeacher" runat="server" Text="添加教师" OnClick="btnAddteacher_Click" />
    </form>
</body>
</html>
