<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.Score" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>成绩录入</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:Wizard ID="WzdScore" runat="server" DisplaySideBar="false" StartNextButtonText="下一步" FinishPreviousButtonText="上一步"
            FinishCompleteButtonText="完成" OnNextButtonClick="WzdScore_NextButtonClick" OnPreviousButtonClick="WzdScore_PreviousButtonClick">
            <WizardSteps>
                <asp:WizardStep ID="WizardStep1" runat="server" Title="选择考试和学生">
                    <p>考试：<asp:DropDownList ID="DropTest" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropTest_SelectedIndexChanged" />
                        <pe:RequiredFieldValidator ID="ValrtestName" runat="server" ControlToValidate="DropTest" Display="Dynamic" ErrorMessage="请选择考试！" /></p>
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
                    <p>录入方式：<asp:RadioButtonList ID="RadlInsertType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                        <asp:ListItem Value="1" Selected="True">逐个学生录入</asp:ListItem>
                        <asp:ListItem Value="2">表格录入</asp:ListItem>
                    </asp:RadioButtonList></p>
                </asp:WizardStep>
                <asp:WizardStep ID="WizardStep2" runat="server" Title="录入成绩">
                    <p>考试：<asp:Label ID="lbltName" runat="server" /> 学生：<asp:Label ID="lblStudent" runat="server" /></p>
                    <asp:Panel ID="pnlone" runat="server">
                        <asp:UpdatePanel ID="Udp1" runat="server">
                            <ContentTemplate>
                                学生：<asp:DropDownList ID="DrpStudent" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropStudent_SelectedIndexChanged" />
                                <asp:Panel ID="pnl" runat="server">
                                    <asp:Repeater ID="RptScore" runat="server">
                                        <ItemTemplate><p><asp:Label ID="SubjectName" runat="server" Text='<%# Eval("Value") %>' />：<asp:TextBox ID="SubjectValue" runat="server" Columns="5" /></p></ItemTemplate>
                                    </asp:Repeater>
                                </asp:Panel>
                                <asp:Label ID="lblerrg" runat="server" ForeColor="Red" />
                                <asp:Panel ID="pnlmsg" runat="server">
                                    <asp:UpdatePanel ID="UpdatePanel5" runat="server"><ContentTemplate><asp:Label ID="lblmsg" runat="server" ForeColor="Green" /></ContentTemplate></asp:UpdatePanel>
                                </asp:Panel>
                                <asp:Panel ID="pnlbtaddonly" runat="server"><asp:Button ID="btnonesavescore" runat="server" Text="保存成绩" OnClick="BtnSubmit_Click" /></asp:Panel>
                            </ContentTemplate>
                        </asp:UpdatePanel>
                    </asp:Panel>
                    <asp:Panel ID="pnltable" runat="server">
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
                        <asp:Panel ID="pnlmsg2" runat="server"><asp:Label ID="lblerrmsg" runat="server" ForeColor="Red" /></asp:Panel>
                        <asp:Panel ID="pnlbtaddtable" runat="server"><asp:Button ID="btnonesavetablescore" runat="server" Text="保存成绩" OnClick="BtntableSubmit_Click" /></asp:Panel>
                    </asp:Panel>
                </asp:WizardStep>
            </WizardSteps>
        </asp:Wizard>
        <ajaxToolkit:TabContainer ID="Tabs" runat="server">
            <ajaxToolkit:TabPanel ID="TabPanel" runat="server" HeaderText="说明">
                <ContentTemplate>只列出开放的考试；已录入全部所选科目成绩的学生不再列出。</ContentTemplate>
            </ajaxToolkit:TabPanel>
        </ajaxToolkit:TabContainer>
    </form>
</body>
</html>
