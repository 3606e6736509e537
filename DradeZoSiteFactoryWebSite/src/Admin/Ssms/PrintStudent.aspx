<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.PrintStudent" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>打印学生信息</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3><pec:ExtendedLabel ID="lblPrintOrder" runat="server" Text="学生信息" /></h3>
        <asp:GridView ID="GvStudent" runat="server" DataSourceID="OdsStudent" AutoGenerateColumns="false" EmptyDataText="没有学生！">
            <Columns>
                <asp:BoundField DataField="StudentNumber" HeaderText="学号" />
                <asp:BoundField DataField="StudentName" HeaderText="姓名" />
                <asp:BoundField DataField="Sex" HeaderText="性别" />
                <asp:BoundField DataField="Folk" HeaderText="民族" />
                <asp:BoundField DataField="Birthday" HeaderText="出生日期" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="Enrollment" HeaderText="入学日期" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="Housemaster" HeaderText="家长姓名" />
                <asp:BoundField DataField="TelNum" HeaderText="联系电话" />
            </Columns>
        </asp:GridView>
        <asp:ObjectDataSource ID="OdsStudent" runat="server" TypeName="DradeZo.SiteFactory.Bll.Ssms.Student" SelectMethod="GetList">
            <SelectParameters>
                <asp:Parameter Name="startRowIndexId" Type="Int32" DefaultValue="0" />
                <asp:Parameter Name="maxNumberRows" Type="Int32" DefaultValue="1000" />
                <asp:QueryStringParameter Name="schoolId" QueryStringField="SchoolId" Type="Int32" DefaultValue="-1" />
                <asp:QueryStringParameter Name="gradeId" QueryStringField="GradeId" Type="Int32" DefaultValue="-1" />
                <asp:QueryStringParameter Name="classId" QueryStringField="ClassId" Type="Int32" DefaultValue="-1" />
                <asp:Parameter Name="type" Type="Int32" DefaultValue="1" />
                <asp:Parameter Name="keyword" Type="String" DefaultValue="" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <p><pec:ExtendedButton ID="BtnPrint" runat="server" Text="打印" OnClientClick="window.print();return false;" /></p>
    </form>
</body>
</html>
