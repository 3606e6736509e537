<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.PresentProjectManage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>促销方案管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <pe:ExtendedGridView ID="GdvPresentProjectList" runat="server" DataSourceID="OdsPresentProjectList" DataKeyNames="ProjectId" AutoGenerateColumns="false"
            AllowPaging="true" PageSize="20" EmptyDataText="没有促销方案！" OnRowCommand="GdvPresentProjectList_RowCommand" OnRowDataBound="GdvPresentProjectList_RowDataBound">
            <Columns>
                <asp:BoundField DataField="ProjectId" HeaderText="ID" />
                <asp:BoundField DataField="ProjectName" HeaderText="方案名称" />
                <asp:BoundField DataField="BeginDate" HeaderText="开始日期" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="EndDate" HeaderText="结束日期" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField HeaderText="促销内容" />
                <asp:TemplateField HeaderText="状态"><ItemTemplate><%# (bool)Eval("Disabled") ? "已禁用" : "启用" %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <a href='<%# "PresentProject.aspx?Action=Modify&ProjectId=" + Eval("ProjectId") %>'>修改</a>
                        <asp:LinkButton ID="LbtnLock" runat="server" CommandName='<%# (bool)Eval("Disabled") ? "UnLocked" : "Locked" %>' CommandArgument='<%# Eval("ProjectId") %>'><%# (bool)Eval("Disabled") ? "启用" : "禁用" %></asp:LinkButton>
                        <asp:LinkButton ID="LbtnDelete" runat="server" CommandName="Delete" OnClientClick="return confirm('确定要删除此促销方案吗？');">删除</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsPresentProjectList" runat="server" TypeName="DradeZo.SiteFactory.Bll.Shop.PresentProject" SelectMethod="GetList"
            SelectCountMethod="GetTotalOfPresentProject" EnablePaging="true" StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows" DeleteMethod="Delete">
            <DeleteParameters><asp:Parameter Name="projectIds" Type="String" /></DeleteParameters>
        </asp:ObjectDataSource>
        <asp:Label ID="LblMsg" runat="server" />
    </form>
</body>
</html>
