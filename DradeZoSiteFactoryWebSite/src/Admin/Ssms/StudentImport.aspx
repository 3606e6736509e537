<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Ssms.StudentImport" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>学生批量导入</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:Wizard ID="WzdStudentImport" runat="server" DisplaySideBar="false" StartNextButtonText="下一步" FinishCompleteButtonText="导入"
            FinishPreviousButtonText="上一步" OnNextButtonClick="WzdStudentImport_NextButtonClick" OnFinishButtonClick="WzdStudentImport_FinishButtonClick">
            <WizardSteps>
                <asp:WizardStep ID="WizardStep1" runat="server" Title="选择文件">
                    <p>Excel 文件（第一个工作表名为 sheet1，首行为列名）：<asp:FileUpload ID="UpExcellFile" runat="server" /></p>
                </asp:WizardStep>
                <asp:WizardStep ID="WizardStep2" runat="server" Title="对应字段">
                    <asp:Repeater ID="RepeaterExcelFields" runat="server" OnItemDataBound="RepeaterExcelFields_ItemDataBound">
                        <HeaderTemplate><table border="1"><tr><th>学生字段</th><th>Excel 列</th></tr></HeaderTemplate>
                        <ItemTemplate><tr><td><asp:Literal ID="LiteralTableField" runat="server" /></td><td><asp:DropDownList ID="DropExcelFields" runat="server" /></td></tr></ItemTemplate>
                        <FooterTemplate></table></FooterTemplate>
                    </asp:Repeater>
                </asp:WizardStep>
            </WizardSteps>
        </asp:Wizard>
    </form>
</body>
</html>
