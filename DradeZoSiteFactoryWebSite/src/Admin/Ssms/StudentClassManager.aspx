<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.StudentClassManager" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>班级管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <pe:ExtendedGridView ID="EgvClassManager" runat="server" DataSourceID="OdsClass" DataKeyNames="ClassId"
            AutoGenerateColumns="false" AutoGenerateCheckBoxColumn="true" AllowPaging="true" PageSize="20" EmptyDataText="还没有班级！"
            OnRowCommand="EgvClass_RowCommand" OnRowDataBound="EgvClass_RowDataBound">
            <Columns>
                <asp:BoundField DataField="ClassId" HeaderText="ID" />
                <asp:TemplateField HeaderText="班级名称"><ItemTemplate><%# HttpUtility.HtmlEncode(youstring((string)Eval("ClassName"))) %></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="ClassCode" HeaderText="班级编号" />
                <asp:BoundField DataField="Classnumberprefix" HeaderText="学号前缀" />
                <asp:TemplateField HeaderText="所属学校"><ItemTemplate><%# HttpUtility.HtmlEncode(ShowSchoolName(GetSchoolIdByGradeId((int)Eval("GradeId")))) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="班主任"><ItemTemplate><asp:Label ID="lblmaster" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="排序"><ItemTemplate><asp:DropDownList ID="DropOrderId" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtnadd" runat="server" Text="添加学生" />
                        <asp:LinkButton ID="lbtnview" runat="server" Text="学生管理" />
                        <asp:LinkButton ID="lbtnmodify" runat="server" Text="修改" />
                        <asp:LinkButton ID="LbtnDel" runat="server" Text="删除" CommandName="Del" CommandArgument='<%# Eval("ClassId") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsClass" runat="server" TypeName="DradeZo.SiteFactory.Bll.Ssms.StudentClass" SelectMethod="GetList">
            <SelectParameters>
                <asp:Parameter Name="startRowIndexId" Type="Int32" DefaultValue="0" />
                <asp:Parameter Name="maxNumberRows" Type="Int32" DefaultValue="1000" />
                <asp:QueryStringParameter Name="gradeId" QueryStringField="GradeId" Type="Int32" DefaultValue="-1" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <pec:ExtendedButton ID="EBtnBatchDelete" runat="server" Text="删除选中的班级" OnClick="EBtnBatchDelete_Click"
            OnClientClick="return confirm('删除班级将会删除所属级联数据，确定要删除选中的班级吗？');" />
        <asp:Button ID="btnAdd" runat="server" Text="添加班级" OnClick="btnAdd_Click" />
        <asp:Button ID="BtnSaveSort" runat="server" Text="保存排序" OnClick="BtnSaveSort_Click" />
        <ajaxToolkit:TabContainer ID="Tabs" runat="server">
            <ajaxToolkit:TabPanel ID="TabPanel" runat="server" HeaderText="说明">
                <ContentTemplate>删除班级会同时删除班级的学生、成绩和任课；毕业年级的班级只能查看。</ContentTemplate>
            </ajaxToolkit:TabPanel>
        </ajaxToolkit:TabContainer>
    </form>
</body>
</html>
