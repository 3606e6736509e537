<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.ExaminationManager" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>考试管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <pe:ExtendedGridView ID="EgvTestManager" runat="server" DataSourceID="OdsTest" DataKeyNames="ExaminationId"
            AutoGenerateColumns="false" AllowPaging="true" PageSize="20" EmptyDataText="还没有考试！"
            OnRowCommand="EgvTest_RowCommand" OnRowDataBound="EgvTest_RowDataBound">
            <Columns>
                <asp:BoundField DataField="ExaminationId" HeaderText="ID" />
                <asp:BoundField DataField="ExaminationIdName" HeaderText="考试名称" />
                <asp:TemplateField HeaderText="考试科目"><ItemTemplate><asp:Label ID="lblsujects" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="状态"><ItemTemplate><%# (bool)Eval("Locked") ? "<font color=green>开放</font>" : "<font color=red>锁定</font>" %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <asp:HyperLink ID="LnkModify" runat="server" Text="修改" NavigateUrl='<%# "Examination.aspx?Action=Modify&ID=" + Eval("ExaminationId") %>' />
                        <asp:LinkButton ID="LbtnLocked" runat="server" CommandArgument='<%# Eval("ExaminationId") %>'
                            CommandName='<%# (bool)Eval("Locked") ? "Enabled" : "Disabled" %>' Text='<%# (bool)Eval("Locked") ? "锁定" : "开放" %>' />
                        <asp:LinkButton ID="LbtnDel" runat="server" Text="删除" CommandName="Del" CommandArgument='<%# Eval("ExaminationId") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsTest" runat="server" TypeName="DradeZo.SiteFactory.Bll.Ssms.Examination" SelectMethod="GetList">
            <SelectParameters>
                <asp:Parameter Name="startRowIndexId" Type="Int32" DefaultValue="0" />
                <asp:Parameter Name="maxNumberRows" Type="Int32" DefaultValue="1000" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <p><a href="Examination.aspx?Action=Add">发布考试</a></p>
    </form>
</body>
</html>
