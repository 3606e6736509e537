<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.GradeUpgradeList" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>年级升级</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:Repeater ID="RptGrade" runat="server" DataSourceID="OdsGrade" OnItemDataBound="RptGrade_OnItemDataBound">
            <HeaderTemplate><table border="1"><tr><th>入学年份</th><th>现年级名称</th><th>状态</th><th>升级后名称</th></tr></HeaderTemplate>
            <ItemTemplate>
                <tr>
                    <td><asp:Label ID="lblEnrollYear" runat="server" Text='<%# Eval("EnrollYear", "{0:yyyy}") %>' /></td>
                    <td><%# CheckGradeName((string)Eval("GradeName")) %></td>
                    <td><%# ShowStutus((int)Eval("Status")) %></td>
                    <td><asp:TextBox ID="txtGradeName" runat="server" />
                        <asp:Label ID="lblUpGradeName2" runat="server" Text='<%# Eval("GradeName") %>' Visible="false" />
                        <asp:Label ID="lblUpGradeName3" runat="server" Text='<%# Eval("GradeName") %>' Visible="false" /></td>
                </tr>
            </ItemTemplate>
            <FooterTemplate></table></FooterTemplate>
        </asp:Repeater>
        <asp:ObjectDataSource ID="OdsGrade" runat="server" TypeName="DradeZo.SiteFactory.Bll.Ssms.Grade" SelectMethod="GetListOrderByEnrollYear">
            <SelectParameters>
                <asp:QueryStringParameter Name="schoolId" QueryStringField="SchoolId" Type="Int32" DefaultValue="-1" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
    </form>
</body>
</html>
