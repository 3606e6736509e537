<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.TargetScore" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>科目目标分数</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:Wizard ID="WzdScore" runat="server" DisplaySideBar="false" StartNextButtonText="下一步" FinishPreviousButtonText="上一步"
            FinishCompleteButtonText="完成" OnNextButtonClick="WzdScore_NextButtonClick" OnPreviousButtonClick="WzdScore_PreviousButtonClick">
            <WizardSteps>
                <asp:WizardStep ID="WizardStep1" runat="server" Title="选择学生和科目">
                    <p>学生：<asp:RadioButtonList ID="RadlStatus" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"
                        AutoPostBack="true" OnSelectedIndexChanged="RadlStatus_OnSelectedIndexChanged">
                        <asp:ListItem Value="1" Selected="True">按班级</asp:ListItem>
                        <asp:ListItem Value="2">按学号</asp:ListItem>
                    </asp:RadioButtonList></p>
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
                    <asp:Label ID="lblstepMsg" runat="server" />
                </asp:WizardStep>
                <asp:WizardStep ID="WizardStep2" runat="server" Title="录入目标分数">
                    <p>学生：<asp:Label ID="lblStudent" runat="server" /></p>
                    <asp:Repeater ID="rptstudent" runat="server" OnItemDataBound="rptstudent_OnItemDataBound">
                        <HeaderTemplate><table border="1"><tr><th>学生</th>
                            <asp:Repeater ID="rptsubject" runat="server"><ItemTemplate><th><%# HttpUtility.HtmlEncode(Container.DataItem) %></th></ItemTemplate></asp:Repeater></tr>
                        </HeaderTemplate>
                        <ItemTemplate>
                            <tr><td><%# HttpUtility.HtmlEncode(Eval("Value")) %><asp:HiddenField ID="studentId" runat="server" Value='<%# Eval("Key") %>' /></td>
                                <asp:Repeater ID="rptTxtName" runat="server">
                                    <ItemTemplate><td><asp:TextBox ID="txtname" runat="server" Columns="5" /><asp:HiddenField ID="sujbectId" runat="server" Value='<%# Eval("Key") %>' /></td></ItemTemplate>
                                </asp:Repeater></tr>
                        </ItemTemplate>
                        <FooterTemplate></table></FooterTemplate>
                    </asp:Repeater>
                    <asp:Panel ID="pnlmsg" runat="server"><asp:Label ID="lblerrmsg" runat="server" ForeColor="Red" /></asp:Panel>
                    <p><asp:Button ID="btnonesavescore" runat="server" Text="保存目标分数" OnClick="BtnSubmit_Click" /> <asp:Label ID="lblmsg" runat="server" /></p>
                </asp:WizardStep>
            </WizardSteps>
        </asp:Wizard>
        <ajaxToolkit:TabContainer ID="Tabs" runat="server">
            <ajaxToolkit:TabPanel ID="TabPanel" runat="server" HeaderText="说明">
                <ContentTemplate>已有所选全部科目目标分数的学生不再列出，可在目标成绩管理中修改。</ContentTemplate>
            </ajaxToolkit:TabPanel>
        </ajaxToolkit:TabContainer>
    </form>
</body>
</html>
