<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Contents.MoodManage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>心情指数方案管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <pe:ExtendedGridView ID="GdvMoodSchemeList" runat="server" DataSourceID="OdsMoodSchemeList" AutoGenerateColumns="false"
            AutoGenerateCheckBoxColumn="true" CheckBoxColumnIndex="1" DataKeyNames="MoodId" EmptyDataText="还没有心情指数方案！"
            OnRowCommand="GdvMoodSchemeList_RowCommand" OnRowDataBound="GdvMoodSchemeList_RowDataBound">
            <Columns>
                <asp:TemplateField HeaderText="ID">
                    <ItemTemplate><asp:Label ID="TxtMoodId" runat="server" Text='<%# Eval("MoodId") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="MoodName" HeaderText="方案名称" />
                <asp:TemplateField HeaderText="状态">
                    <ItemTemplate><%# (bool)Eval("MoodStatus") ? "启用" : "禁用" %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="标签">
                    <ItemTemplate><asp:TextBox ID="TxtLable" runat="server" Columns="50" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <a href='Mood.aspx?Action=Modify&amp;MoodID=<%# Eval("MoodId") %>'>修改</a>
                        <asp:LinkButton ID="LbtnDelete" runat="server" CommandName="Deleted" CommandArgument='<%# Eval("MoodId") %>'
                            OnClientClick="return confirm('确定要删除此心情指数方案吗？');">删除</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsMoodSchemeList" runat="server" TypeName="DradeZo.SiteFactory.Bll.Contents.MoodSchemeManage"
            SelectMethod="GetMoodSchemeList" />
        <asp:Button ID="BtnDel" runat="server" Text="删除选定的方案" OnClick="BtnDel_Click" />
        <asp:Button ID="BtnAdd" runat="server" Text="添加方案" OnClick="BtnAdd_Click" />
    </form>
</body>
</html>
