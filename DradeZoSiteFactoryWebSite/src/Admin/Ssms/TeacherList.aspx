<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.TeacherList" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>选择教师</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>教师姓名：<asp:TextBox ID="TxtKeyWord" runat="server" /> <asp:Button ID="BtnSearch" runat="server" Text="查找" /></p>
        <pe:ExtendedGridView ID="EgvTeacherList" runat="server" DataSourceID="OdsTeacherList" DataKeyNames="TeacherId"
            AutoGenerateColumns="false" AllowPaging="true" PageSize="20" EmptyDataText="没有教师！" OnRowDataBound="EgvTeacherList_RowDataBound">
            <Columns>
                <asp:BoundField DataField="TeacherId" HeaderText="ID" />
                <asp:BoundField DataField="TeacherName" HeaderText="教师姓名" />
                <asp:BoundField DataField="SchoolId" HeaderText="所属学校" />
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsTeacherList" runat="server" TypeName="DradeZo.SiteFactory.Bll.Ssms.Teacher" SelectMethod="GetList">
            <SelectParameters>
                <asp:Parameter Name="startRowIndexId" Type="Int32" DefaultValue="0" />
                <asp:Parameter Name="maxNumberRows" Type="Int32" DefaultValue="1000" />
                <asp:QueryStringParameter Name="schoolId" QueryStringField="SchoolId" Type="Int32" DefaultValue="-1" />
                <asp:ControlParameter Name="keyword" ControlID="TxtKeyWord" PropertyName="Text" Type="String" />
            </SelectParameters>
        </asp:ObjectDataSource>
    </form>
</body>
</html>
