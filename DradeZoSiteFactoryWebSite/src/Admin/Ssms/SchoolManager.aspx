<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.SchoolManager" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>学校管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <pe:ExtendedGridView ID="EgvSchoolManager" runat="server" DataSourceID="OdsSchool" DataKeyNames="SchoolId"
            AutoGenerateColumns="false" AllowPaging="true" PageSize="20" EmptyDataText="还没有学校！"
            OnRowCommand="EgvSchool_RowCommand" OnRowDataBound="EgvSchool_RowDataBound">
            <Columns>
                <asp:BoundField DataField="SchoolId" HeaderText="ID" />
                <asp:BoundField DataField="SchoolName" HeaderText="学校名称" />
                <asp:BoundField DataField="SchoolCode" HeaderText="学校编号" />
                <asp:TemplateField HeaderText="状态">
                    <ItemTemplate><%# (bool)Eval("Disabled") ? "<font color=green>启用</font>" : "<font color=red>禁用</font>" %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="年级">
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtnadd" runat="server" Text="添加年级" CausesValidation="false" />
                        <asp:LinkButton ID="lbtnview" runat="server" Text="年级管理" CausesValidation="false" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="教师">
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtnteacheradd" runat="server" Text="添加教师" CausesValidation="false" />
                        <asp:LinkButton ID="lblnteacherview" runat="server" Text="教师管理" CausesValidation="false" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="排序">
                    <ItemTemplate><asp:DropDownList ID="DropOrderId" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <asp:LinkButton ID="lblnmodify" runat="server" Text="修改" CausesValidation="false" />
                        <asp:LinkButton ID="LbtnDisabled" runat="server" CausesValidation="false" CommandArgument='<%# Eval("SchoolId") %>'
                            CommandName='<%# (bool)Eval("Disabled") ? "Enabled" : "Disabled" %>' Text='<%# (bool)Eval("Disabled") ? "禁用" : "启用" %>' />
                        <asp:LinkButton ID="LbtnDel" runat="server" Text="删除" CausesValidation="false" CommandName="Del" CommandArgument='<%# Eval("SchoolId") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsSchool" runat="server" TypeName="DradeZo.SiteFactory.Bll.Ssms.School"
            SelectMethod="GetList">
            <SelectParameters>
                <asp:Parameter Name="startRowIndexId" Type="Int32" DefaultValue="0" />
                <asp:Parameter Name="maxNumberRows" Type="Int32" DefaultValue="1000" />
                <asp:Parameter Name="Disabled" DefaultValue="all" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <asp:Button ID="btnAdd" runat="server" Text="添加学校" OnClick="btnAdd_Click" />
        <asp:Button ID="BtnSaveSort" runat="server" Text="保存排序" OnClick="BtnSaveSort_Click" />
        <ajaxToolkit:TabContainer ID="Tabs" runat="server">
            <ajaxToolkit:TabPanel ID="TabPanel" runat="server" HeaderText="说明">
                <ContentTemplate>禁用的学校不在学校树、年级和教师列表中出现；删除学校会删除它的年级、班级、学生、成绩和教师。</ContentTemplate>
            </ajaxToolkit:TabPanel>
        </ajaxToolkit:TabContainer>
    </form>
</body>
</html>
