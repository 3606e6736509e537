<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.PrintScore" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>打印成绩</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:Wizard ID="WzdScore" runat="server" DisplaySideBar="false" StartNextButtonText="下一步" FinishPreviousButtonText="上一步"
            FinishCompleteButtonText="完成" OnNextButtonClick="WzdScore_NextButtonClick" OnPreviousButtonClick="WzdScore_PreviousButtonClick">
            <WizardSteps>
                <asp:WizardStep ID="WizardStep1" runat="server" Title="选择考试和班级">
                    <p>考试：<asp:DropDownList ID="DropTest" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropTest_SelectedIndexChanged" /></p>
                    <asp:Panel ID="pnlstudentnum" runat="server">
                        学校：<asp:DropDownList ID="Dropschoolname" runat="server" /> 学号包含：<asp:TextBox ID="txtStuNum" runat="server" />
                    </asp:Panel>
                    <asp:Panel ID="pnlclass" runat="server">
                        <asp:UpdatePanel ID="UpdatePanel1" runat="server" RenderMode="Inline">
                            <ContentTemplate>学校：<asp:DropDownList ID="dropSchool" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropSchool_SelectedIndexChanged" /></ContentTemplate>
                        </asp:UpdatePanel>
                        <asp:UpdatePanel ID="UpdatePanel3" runat="server" RenderMode="Inline">
                            <ContentTemplate>年级：<asp:DropDownList ID="dropGrade" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropGrade_SelectedIndexChanged" /></ContentTemplate>
                            <Triggers><asp:AsyncPostBackTrigger ControlID="dropSchool" EventName="SelectedIndexChanged" /></Triggers>
                        </asp:UpdatePanel>
                        <asp:UpdatePanel ID="UpdatePanel4" runat="server" RenderMode="Inline">
                            <ContentTemplate>班级：<asp:DropDownList ID="dropClass" runat="server" DataTextField="ClassName" DataValueField="ClassId" /></ContentTemplate>
                            <Triggers>
                                <asp:AsyncPostBackTrigger ControlID="dropSchool" EventName="SelectedIndexChanged" />
                                <asp:AsyncPostBackTrigger ControlID="dropGrade" EventName="SelectedIndexChanged" />
                            </Triggers>
                        </asp:UpdatePanel>
                    </asp:Panel>
                    <div>科目：<asp:Panel ID="Panel1" runat="server" /></div>
                    <p>显示：<input type="checkbox" name="Average" value="平均分" checked="checked" />平均分
                        <input type="checkbox" name="Score" value="总分" checked="checked" />总分
                        <input type="checkbox" name="GradeRank" value="年级排名" checked="checked" />年级排名
                        <input type="checkbox" name="ClassRank" value="班级排名" checked="checked" />班级排名
                        排序：<asp:DropDownList ID="DropSort" runat="server">
                            <asp:ListItem Value="1">按总分</asp:ListItem>
                            <asp:ListItem Value="2" Selected="True">按年级排名</asp:ListItem>
                        </asp:DropDownList></p>
                    <asp:Label ID="lblstepMsg" runat="server" />
                </asp:WizardStep>
                <asp:WizardStep ID="WizardStep2" runat="server" Title="成绩">
                    <p>考试：<asp:Label ID="lbltName" runat="server" /> 学生：<asp:Label ID="lblStudent" runat="server" />
                        <input type="button" value="打印" onclick="window.print();" /></p>
                    <pe:ExtendedGridView ID="GridView1" runat="server" AutoGenerateColumns="true" ShowFooter="true" EmptyDataText="没有成绩！"
                        OnRowDataBound="Gridview1_OnRowDataBound" OnRowCreated="GridView1_RowCreated" OnDataBound="GridView1_OnDataBound" />
                </asp:WizardStep>
            </WizardSteps>
        </asp:Wizard>
    </form>
</body>
</html>
