<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.ScoreManager" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>成绩管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:Wizard ID="WzdScore" runat="server" DisplaySideBar="false" StartNextButtonText="下一步" FinishPreviousButtonText="上一步"
            FinishCompleteButtonText="完成" OnNextButtonClick="WzdScore_NextButtonClick" OnPreviousButtonClick="WzdScore_PreviousButtonClick">
            <WizardSteps>
                <asp:WizardStep ID="WizardStep1" runat="server" Title="选择考试和学生">
                    <p>考试：<asp:DropDownList ID="DropTest" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropTest_SelectedIndexChanged" /></p>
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
                </asp:WizardStep>
                <asp:WizardStep ID="WizardStep2" runat="server" Title="成绩列表">
                    <p>考试：<asp:Label ID="lbltName" runat="server" /> 学生：<asp:Label ID="lblStudent" runat="server" /></p>
                    <pe:ExtendedGridView ID="GridView1" runat="server" AutoGenerateColumns="true" DataKeyNames="学号" AllowPaging="true" PageSize="20"
                        EmptyDataText="没有成绩！" OnPageIndexChanging="GridView1_PageIndexChanging" OnRowDataBound="GridView1_RowDataBound"
                        OnRowEditing="GridView1_RowEditing" OnRowCancelingEdit="GridView1_RowCancelingEdit" OnRowUpdating="GridView1_RowUpdating" OnRowDeleting="GridView1_RowDeleting">
                        <Columns>
                            <asp:TemplateField>
                                <ItemTemplate>
                                    <asp:CheckBox ID="CheckBoxButton" runat="server" />
                                    <asp:LinkButton ID="LbtnEdit" runat="server" Text="修改" CommandName="Edit" />
                                    <asp:LinkButton ID="LbtnDel" runat="server" Text="删除" CommandName="Delete" OnClientClick="return confirm('确定要删除此学生所选科目的成绩吗？');" />
                                </ItemTemplate>
                                <EditItemTemplate>
                                    <asp:LinkButton ID="LbtnUpdate" runat="server" Text="保存" CommandName="Update" />
                                    <asp:LinkButton ID="LbtnCancel" runat="server" Text="取消" CommandName="Cancel" />
                                </EditItemTemplate>
                            </asp:TemplateField>
                        </Columns>
                    </pe:ExtendedGridView>
                    <p><pec:ExtendedButton ID="EBtnBatchDelete" runat="server" Text="删除选中学生的成绩" OnClick="EBtnBatchDelete_Click"
                        OnClientClick="return confirm('确定要删除选中学生所选科目的成绩吗？');" />
                        <asp:Button ID="BtnExportExcel" runat="server" Text="导出Excel" OnClick="BtnExportExcel_Click" /></p>
                </asp:WizardStep>
            </WizardSteps>
        </asp:Wizard>
        <p><asp:Button ID="btnAdd" runat="server" Text="录入成绩" OnClick="btnAdd_Click" /></p>
    </form>
</body>
</html>
