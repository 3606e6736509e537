<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Template.CodeSnippetManageUI" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>代码段管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <p>分类：<a href="CodeSnippetManage.aspx">全部</a>
            <asp:Repeater ID="Repeater1" runat="server" DataSourceID="OdsCodeSnippetType">
                <ItemTemplate>| <a href="CodeSnippetManage.aspx?Category=<%# Server.UrlEncode((string)Container.DataItem) %>"><%# Server.HtmlEncode((string)Container.DataItem) %></a></ItemTemplate>
            </asp:Repeater></p>
        <asp:ObjectDataSource ID="OdsCodeSnippetType" runat="server" TypeName="DradeZo.SiteFactory.Bll.Templates.CodeSnippetManage" SelectMethod="GetCodeSnippetCategoryList" />
        <pe:ExtendedGridView ID="GdvCodeSnippetList" runat="server" DataSourceID="OdsCodeSnippet" AutoGenerateColumns="false"
            AutoGenerateCheckBoxColumn="true" CheckBoxColumnIndex="1" DataKeyNames="FullName" OnRowCommand="GdvCodeSnippetListRowCommand" EmptyDataText="没有代码段">
            <Columns>
                <asp:TemplateField HeaderText="名称">
                    <ItemTemplate><asp:HiddenField ID="Hdn" runat="server" Value='<%# Eval("FullName") %>' /><%# Server.HtmlEncode((string)Eval("Name")) %></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField HeaderText="分类" DataField="Category" />
                <asp:BoundField HeaderText="说明" DataField="Description" />
                <asp:BoundField HeaderText="更新时间" DataField="UpdateTime" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <a href="CodeSnippet.aspx?Action=Modify&amp;FullName=<%# Server.UrlEncode((string)Eval("FullName")) %>">修改</a>
                        <asp:LinkButton ID="LbtnRemove" runat="server" CommandName="Remove" CommandArgument='<%# Eval("FullName") %>' OnClientClick="return confirm('确定要删除此代码段吗？');">删除</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsCodeSnippet" runat="server" TypeName="DradeZo.SiteFactory.Bll.Templates.CodeSnippetManage" SelectMethod="GetCodeSnippetList">
            <SelectParameters>
                <asp:Parameter Name="searchType" Type="Int32" DefaultValue="-1" />
                <asp:Parameter Name="maxNumber" Type="Int32" DefaultValue="0" />
                <asp:Parameter Name="keyword" Type="String" DefaultValue="" />
                <asp:QueryStringParameter Name="category" QueryStringField="Category" Type="String" DefaultValue="" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <p><asp:Button ID="BtnDel" runat="server" Text="删除选定的代码段" OnClick="BtnDel_Click" OnClientClick="return confirm('确定要删除选定的代码段吗？');" />
            <asp:Button ID="BtnAdd" runat="server" Text="添加代码段" OnClick="BtnAdd_Click" CausesValidation="false" /></p>
    </form>
</body>
</html>
