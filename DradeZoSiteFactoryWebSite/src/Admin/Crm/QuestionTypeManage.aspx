<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.QuestionTypeManage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>问题类型管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <pe:ExtendedGridView ID="Egv" runat="server" DataSourceID="OdsQuestionType" DataKeyNames="TypeId"
            AutoGenerateColumns="false" EmptyDataText="还没有问题类型！" OnRowCommand="Egv_RowCommand">
            <Columns>
                <asp:BoundField DataField="TypeId" HeaderText="ID" />
                <asp:BoundField DataField="TypeName" HeaderText="问题类型" />
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <asp:LinkButton ID="LbtnModify" runat="server" Text="修改" CommandName="Modify" CommandArgument='<%# Eval("TypeId") %>' />
                        <asp:LinkButton ID="LbtnDel" runat="server" Text="删除" CommandName="Del" CommandArgument='<%# Eval("TypeId") %>'
                            OnClientClick="return confirm('确定要删除此问题类型吗？');" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsQuestionType" runat="server" TypeName="DradeZo.SiteFactory.Bll.Crm.QuestionType" SelectMethod="GetTypeList" />
        <p><a href="QuestionType.aspx">添加问题类型</a></p>
    </form>
</body>
</html>
