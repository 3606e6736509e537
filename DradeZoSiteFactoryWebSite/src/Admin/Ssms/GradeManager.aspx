<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.GradeManager" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>年级管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <pe:ExtendedGridView ID="EgvGradeManager" runat="server" DataSourceID="OdsGrade" DataKeyNames="GradeId"
            AutoGenerateColumns="false" AllowPaging="true" PageSize="20" EmptyDataText="还没有年级！"
            OnRowCommand="EgvGrade_RowCommand" OnRowDataBound="EgvGrade_RowDataBound">
            <Columns>
                <asp:BoundField DataField="GradeId" HeaderText="ID" />
                <asp:BoundField DataField="GradeName" HeaderText="年级名称" />
                <asp:BoundField DataField="GradeCode" HeaderText="年级编号" />
                <asp:BoundField DataField="EnrollYear" HeaderText="入学年份" DataFormatString="{0:yyyy}" />
                <asp:TemplateField HeaderText="所属学校"><ItemTemplate><%# HttpUtility.HtmlEncode(ShowSchoolName((int)Eval("SchoolId"))) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="状态"><ItemTemplate><%# ShowStutus((int)Eval("Status")) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtnadd" runat="server" Text="添加班级" />
                        <asp:LinkButton ID="lbtnview" runat="server" Text="班级管理" />
                        <asp:LinkButton ID="lbtnmodify" runat="server" Text="修改" />
                        <asp:LinkButton ID="LbtnDel" runat="server" Text="删除" CommandName="Del" CommandArgument='<%# Eval("GradeId") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="排序">
                    <ItemTemplate><asp:DropDownList ID="DropOrderId" runat="server" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsGrade" runat="server" TypeName="DradeZo.SiteFactory.Bll.Ssms.Grade" SelectMethod="GetList">
            <SelectParameters>
                <asp:Parameter Name="startRowIndexId" Type="Int32" DefaultValue="0" />
                <asp:Parameter Name="maxNumberRows" Type="Int32" DefaultValue="1000" />
                <asp:QueryStringParameter Name="schoolId" QueryStringField="SchoolID" Type="Int32" DefaultValue="-1" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <asp:Button ID="btnAdd" runat="server" Text="添加年级" OnClick="btnAdd_Click" />
        <asp:Button ID="btnAddteacher" runat="server" Text="添加教师" OnClick="btnAddteacher_Click" />
        <asp:Button ID="BtnSaveSort" runat="server" Text="保存排序" OnClick="BtnSaveSort_Click" />
        <asp:Button ID="BtnUpgrade" runat="server" Text="年级升级" OnClick="BtnUpgrade_Click" />
    </form>
</body>
</html>
