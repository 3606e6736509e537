<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Work.CustomFormManage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>自定义表单管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <pe:ExtendedGridView ID="EgvModel" runat="server" DataSourceID="OdsModel" DataKeyNames="ModelId" AutoGenerateColumns="false"
            EmptyDataText="还没有自定义表单" OnRowCommand="EgvModel_RowCommand">
            <Columns>
                <asp:BoundField HeaderText="ID" DataField="ModelId" />
                <asp:BoundField HeaderText="表单名称" DataField="ModelName" />
                <asp:BoundField HeaderText="数据表" DataField="TableName" />
                <asp:BoundField HeaderText="项目名称" DataField="ItemName" />
                <asp:TemplateField HeaderText="状态">
                    <ItemTemplate><%# (bool)Eval("Disabled") ? "停用" : "启用" %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <a href='setcustomform.aspx?Action=Modify&amp;ModelID=<%# Eval("ModelId") %>'>修改</a>
                        <asp:LinkButton ID="LbtnDisabled" runat="server" Text="停用" CommandName="Disabled" CommandArgument='<%# Eval("ModelId") %>' Visible='<%# !(bool)Eval("Disabled") %>' />
                        <asp:LinkButton ID="LbtnEnabled" runat="server" Text="启用" CommandName="Enabled" CommandArgument='<%# Eval("ModelId") %>' Visible='<%# (bool)Eval("Disabled") %>' />
                        <asp:LinkButton ID="LbtnCreateTemplate" runat="server" Text="生成表单布局模板" CommandName="CreateTemplate" CommandArgument='<%# Eval("ModelId") %>' />
                        <a href='CustomFormManage.aspx?Action=Delete&amp;ModelID=<%# Eval("ModelId") %>' onclick="return confirm('确定要删除此表单吗？');">删除</a>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsModel" runat="server" TypeName="DradeZo.SiteFactory.Bll.CommonModel.ModelManager" SelectMethod="CustomFormModelList">
            <SelectParameters>
                <asp:Parameter Name="showType" Type="Int32" DefaultValue="9" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <p><a href="setcustomform.aspx">添加自定义表单</a></p>
    </form>
</body>
</html>
