<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.ScoreImport" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>成绩导入</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="ScriptManager2" runat="server" />
        <asp:Wizard ID="WzdStudentImport" runat="server" DisplaySideBar="false" StartNextButtonText="下一步" StepNextButtonText="下一步"
            StepPreviousButtonText="上一步" FinishPreviousButtonText="上一步" FinishCompleteButtonText="导入"
            OnNextButtonClick="WzdStudentImport_NextButtonClick" OnPreviousButtonClick="WzdScore_PreviousButtonClick" OnFinishButtonClick="WzdStudentImport_FinishButtonClick">
            <WizardSteps>
                <asp:WizardStep ID="WizardStep1" runat="server" Title="选择考试、班级和科目">
                    <p>考试：<asp:DropDownList ID="DropTest" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropTest_SelectedIndexChanged" /></p>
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
                </asp:WizardStep>
                <asp:WizardStep ID="WizardStep2" runat="server" Title="选择文件">
                    <p>Excel 文件（第一个工作表名为 sheet1，首行为列名）：<asp:FileUpload ID="UpExcellFile" runat="server" /></p>
                </asp:WizardStep>
                <asp:WizardStep ID="WizardStep3" runat="server" Title="对应字段">
                    <asp:Repeater ID="RepeaterExcelFields" runat="server" OnItemDataBound="RepeaterExcelFields_ItemDataBound">
                        <HeaderTemplate><table border="1"><tr><th>字段</th><th>Excel 列</th></tr></HeaderTemplate>
                        <ItemTemplate><tr><td><asp:Literal ID="LiteralTableField" runat="server" /></td><td><asp:DropDownList ID="DropExcelFields" runat="server" /></td></tr></ItemTemplate>
                        <FooterTemplate></table></FooterTemplate>
                    </asp:Repeater>
                </asp:WizardStep>
            </WizardSteps>
        </asp:Wizard>
        <ajaxToolkit:TabContainer ID="Tabs" runat="server">
            <ajaxToolkit:TabPanel ID="TabPanel" runat="server" HeaderText="说明">
                <ContentTemplate>Excel 表的首行写“学号”和各科目名称，每行一个学生。</ContentTemplate>
            </ajaxToolkit:TabPanel>
        </ajaxToolkit:TabContainer>
    </form>
</body>
</html>
