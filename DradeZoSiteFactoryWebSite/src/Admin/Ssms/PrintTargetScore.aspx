<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.PrintTargetScore" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>打印目标成绩</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3>目标成绩</h3>
        <asp:GridView ID="GvTargetScore" runat="server" DataSourceID="OdsTargetScore" AutoGenerateColumns="true" EmptyDataText="没有目标分数！" />
        <asp:ObjectDataSource ID="OdsTargetScore" runat="server" TypeName="DradeZo.SiteFactory.Bll.Ssms.TargeScore" SelectMethod="CreateDataSource">
            <SelectParameters>
                <asp:QueryStringParameter Name="key" QueryStringField="Key" Type="String" DefaultValue="none" />
                <asp:QueryStringParameter Name="classId" QueryStringField="Id" Type="Int32" DefaultValue="0" />
                <asp:QueryStringParameter Name="subjectstrs" QueryStringField="Subjects" Type="String" DefaultValue="" ConvertEmptyStringToNull="false" />
                <asp:QueryStringParameter Name="subjectstrname" QueryStringField="Names" Type="String" DefaultValue="" ConvertEmptyStringToNull="false" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <p><input type="button" value="打印" onclick="window.print();" /></p>
    </form>
</body>
</html>
