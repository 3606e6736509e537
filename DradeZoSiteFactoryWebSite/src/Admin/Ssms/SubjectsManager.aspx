<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.SubjectsManager" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>科目管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <pe:ExtendedGridView ID="EgvSubjectManager" runat="server" DataSourceID="OdsSubject" DataKeyNames="SubjectId"
            AutoGenerateColumns="false" AutoGenerateCheckBoxColumn="true" AllowPaging="true" PageSize="20" EmptyDataText="还没有科目！"
            OnRowCommand="EgvSubject_RowCommand" OnRowDataBound="EgvSubject_RowDataBound">
            <Columns>
                <asp:BoundField DataField="SubjectName" HeaderText="科目名称" />
                <asp:TemplateField HeaderText="状态"><ItemTemplate><%# ShowStutus((int)Eval("Status")) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <asp:HyperLink ID="LnkModify" runat="server" Text="修改" NavigateUrl='<%# "Subjects.aspx?Action=Modify&ID=" + Eval("SubjectId") %>' />
                        <asp:LinkButton ID="LbtnStatus" runat="server" CommandArgument='<%# Eval("SubjectId") %>'
                            CommandName='<%# (int)Eval("Status") == 1 ? "Enabled" : "Disabled" %>' Text='<%# (int)Eval("Status") == 1 ? "停用" : "启用" %>' />
                        <asp:LinkButton ID="LbtnDel" runat="server" Text="删除" CommandName="Del" CommandArgument='<%# Eval("SubjectId") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsSubject" runat="server" TypeName="DradeZo.SiteFactory.Bll.Ssms.Subject" SelectMethod="GetList">
            <SelectParameters>
                <asp:Parameter Name="startRowIndexId" Type="Int32" DefaultValue="0" />
                <asp:Parameter Name="maxNumberRows" Type="Int32" DefaultValue="1000" />
                <asp:Parameter Name="status" Type="Int32" DefaultValue="0" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <p><pec:ExtendedButton ID="EBtnBatchDelete" runat="server" Text="删除选中的科目" OnClick="EBtnBatchDelete_Click"
            OnClientClick="return confirm('删除科目的同时将会删除与其相关的所有任课，确定要删除选中的科目吗？');" />
            <asp:Button ID="addsubject" runat="server" Text="添加科目" OnClick="addsubject_Click" />
            <asp:Button ID="returnexamination" runat="server" Text="返回发布考试" OnClick="returnexamination_Click" /></p>
    </form>
</body>
</html>
