<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.Student" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>学生信息</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <h3><pe:AlternateLiteral ID="AltrTitle" runat="server" Text="添加学生" AlternateText="修改学生" /></h3>
        <p><asp:Label ID="lblmsg" runat="server" ForeColor="Green" /></p>
        <p>学校：<asp:Label ID="lblschool" runat="server" /> 年级：<asp:Label ID="lblgrade" runat="server" /> 班级：<asp:Label ID="lblclass" runat="server" /></p>
        <p>学号：<asp:TextBox ID="TxtStudentNumber" runat="server" MaxLength="50" />
            <pe:RequiredFieldValidator ID="ValrStudentNumber" runat="server" ControlToValidate="TxtStudentNumber" Display="Dynamic" ErrorMessage="学号不能为空！" />
            <asp:Label ID="lblschoolnum" runat="server" ForeColor="Red" /></p>
        <p>姓名：<asp:TextBox ID="TxtStudentName" runat="server" MaxLength="50" />
            <pe:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="TxtStudentName" Display="Dynamic" ErrorMessage="姓名不能为空！" /></p>
        <p>性别：<asp:DropDownList ID="DropSex" runat="server"><asp:ListItem>男</asp:ListItem><asp:ListItem>女</asp:ListItem></asp:DropDownList>
            民族：<select id="Folk" runat="server"><option>汉族</option><option>回族</option><option>满族</option><option>蒙古族</option><option>壮族</option><option>藏族</option><option>维吾尔族</option><option>其他</option></select>
            政治面貌：<select id="politic" runat="server"><option>群众</option><option>少先队员</option><option>共青团员</option><option>中共党员</option></select></p>
        <p>籍贯：<asp:TextBox ID="TxtPlace" runat="server" MaxLength="100" /> 家长姓名：<asp:TextBox ID="TxtHousemaster" runat="server" MaxLength="50" /></p>
        <p>出生日期：<pe:DatePicker ID="DpkBirthday" runat="server" />
            <pe:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="DpkBirthday" Display="Dynamic" ErrorMessage="出生日期不能为空！" />
            <pe:DateValidator ID="Vdate" runat="server" ControlToValidate="DpkBirthday" Display="Dynamic" /></p>
        <p>入学日期：<pe:DatePicker ID="DpkEnrollment" runat="server" />
            <pe:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="DpkEnrollment" Display="Dynamic" ErrorMessage="入学日期不能为空！" />
            <pe:DateValidator ID="DateValidator1" runat="server" ControlToValidate="DpkEnrollment" Display="Dynamic" />
            <asp:Label ID="lbldatemsg" runat="server" ForeColor="Red" /></p>
        <p>家庭地址：<asp:TextBox ID="TxtHouseAddress" runat="server" MaxLength="255" /> 联系电话：<asp:TextBox ID="TxtTelNum" runat="server" MaxLength="50" /></p>
        <p>备注：<asp:TextBox ID="TxtRemark" runat="server" TextMode="MultiLine" Rows="3" Columns="50" /></p>
        <p><pe:AlternateButton ID="BtnSubmit" runat="server" Text="添加" AlternateText="保存修改" OnClick="BtnSubmit_Click" />
            <asp:Button ID="btnreturn" runat="server" Text="返回" CausesValidation="false" OnClick="btnreturn_Click" /></p>
        <asp:HiddenField ID="HdnClassId" runat="server" />
        <pe:ExtendedGridView ID="EgvStudentManager" runat="server" DataSourceID="OdsStudent" DataKeyNames="StudentId"
            AutoGenerateColumns="false" AllowPaging="true" PageSize="20" EmptyDataText="本班还没有学生！"
            OnRowCommand="EgvStudent_RowCommand" OnRowDataBound="EgvStudent_RowDataBound">
            <Columns>
                <asp:BoundField DataField="StudentNumber" HeaderText="学号" />
                <asp:BoundField DataField="StudentName" HeaderText="姓名" />
                <asp:BoundField DataField="Sex" HeaderText="性别" />
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate><asp:LinkButton ID="LbtnDel" runat="server" Text="删除" CausesValidation="false" CommandName="Del" CommandArgument='<%# Eval("StudentId") %>' /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsStudent" runat="server" TypeName="DradeZo.SiteFactory.Bll.Ssms.Student" SelectMethod="GetList">
            <SelectParameters>
                <asp:Parameter Name="startRowIndexId" Type="Int32" DefaultValue="0" />
                <asp:Parameter Name="maxNumberRows" Type="Int32" DefaultValue="1000" />
                <asp:Parameter Name="schoolId" Type="Int32" DefaultValue="-1" />
                <asp:Parameter Name="gradeId" Type="Int32" DefaultValue="-1" />
                <asp:ControlParameter Name="classId" ControlID="HdnClassId" PropertyName="Value" Type="Int32" DefaultValue="-1" />
                <asp:Parameter Name="type" Type="Int32" DefaultValue="1" />
                <asp:Parameter Name="keyword" Type="String" DefaultValue="" />
            </SelectParameters>
        </asp:ObjectDataSource>
    </form>
</body>
</html>
