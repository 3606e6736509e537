<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.StudentManager" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>学生管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <p>学校：<asp:Label ID="lblschoolname" runat="server" />
            <asp:UpdatePanel ID="UpdatePanel1" runat="server" RenderMode="Inline">
                <ContentTemplate>年级：<asp:DropDownList ID="dropGrade" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropGrade_SelectedIndexChanged" /></ContentTemplate>
            </asp:UpdatePanel>
            <asp:UpdatePanel ID="UpdatePanel2" runat="server" RenderMode="Inline">
                <ContentTemplate>班级：<asp:DropDownList ID="dropClass" runat="server" DataTextField="ClassName" DataValueField="ClassId" /></ContentTemplate>
                <Triggers><asp:AsyncPostBackTrigger ControlID="dropGrade" EventName="SelectedIndexChanged" /></Triggers>
            </asp:UpdatePanel>
            <asp:DropDownList ID="dropType" runat="server">
                <asp:ListItem Value="1">姓名</asp:ListItem><asp:ListItem Value="2">学号</asp:ListItem>
                <asp:ListItem Value="3">ID</asp:ListItem><asp:ListItem Value="4">性别</asp:ListItem>
            </asp:DropDownList>
            <asp:TextBox ID="txtkeyword" runat="server" /> <asp:Button ID="btnSeach" runat="server" Text="查找" OnClick="btnSeach_Click" /></p>
        <pe:ExtendedGridView ID="EgvStudentManager" runat="server" DataSourceID="OdsStudent" DataKeyNames="StudentId"
            AutoGenerateColumns="false" AutoGenerateCheckBoxColumn="true" AllowPaging="true" PageSize="20" EmptyDataText="没有学生！"
            OnRowCommand="EgvStudent_RowCommand" OnRowDataBound="EgvStudent_RowDataBound">
            <Columns>
                <asp:BoundField DataField="StudentId" HeaderText="ID" />
                <asp:BoundField DataField="StudentNumber" HeaderText="学号" />
                <asp:BoundField DataField="StudentName" HeaderText="姓名" />
                <asp:BoundField DataField="Sex" HeaderText="性别" />
                <asp:TemplateField HeaderText="班级"><ItemTemplate><%# HttpUtility.HtmlEncode(ShowClassName((int)Eval("ClassId"))) %></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="Birthday" HeaderText="出生日期" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtnview" runat="server" Text="查看" />
                        <asp:LinkButton ID="lbtnmodify" runat="server" Text="修改" />
                        <asp:LinkButton ID="LbtnDel" runat="server" Text="删除" CommandName="Del" CommandArgument='<%# Eval("StudentId") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:HiddenField ID="HdnschoolId" runat="server" />
        <asp:HiddenField ID="HdngradeId" runat="server" />
        <asp:HiddenField ID="HdnclassId" runat="server" />
        <asp:HiddenField ID="Hdnkeyword" runat="server" />
        <asp:HiddenField ID="Hdntype" runat="server" />
        <asp:ObjectDataSource ID="OdsStudent" runat="server" TypeName="DradeZo.SiteFactory.Bll.Ssms.Student" SelectMethod="GetList">
            <SelectParameters>
                <asp:Parameter Name="startRowIndexId" Type="Int32" DefaultValue="0" />
                <asp:Parameter Name="maxNumberRows" Type="Int32" DefaultValue="1000" />
                <asp:ControlParameter Name="schoolId" ControlID="HdnschoolId" PropertyName="Value" Type="Int32" DefaultValue="-1" />
                <asp:ControlParameter Name="gradeId" ControlID="HdngradeId" PropertyName="Value" Type="Int32" DefaultValue="-1" />
                <asp:ControlParameter Name="classId" ControlID="HdnclassId" PropertyName="Value" Type="Int32" DefaultValue="-1" />
                <asp:ControlParameter Name="type" ControlID="Hdntype" PropertyName="Value" Type="Int32" DefaultValue="1" />
                <asp:ControlParameter Name="keyword" ControlID="Hdnkeyword" PropertyName="Value" Type="String" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <p><pec:ExtendedButton ID="EBtnBatchDelete" runat="server" Text="删除选中的学生" OnClick="EBtnBatchDelete_Click"
            OnClientClick="return confirm('确定要删除选中的学生吗？');" />
            <asp:Button ID="btnAdd" runat="server" Text="添加学生" OnClick="btnAdd_Click" />
            <asp:Button ID="btnImport" runat="server" Text="批量导入" OnClick="btnImport_Click" />
            <asp:Button ID="BtnExportExcel" runat="server" Text="导出Excel" OnClick="BtnExportExcel_Click" />
            <asp:Button ID="BtnPrint" runat="server" Text="打印" OnClick="BtnPrint_Click" /></p>
    </form>
</body>
</html>
