<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Contents.ContentImport" %>
<%@ Register TagPrefix="uc" TagName="SpecialType" Src="~/Controls/FieldControl/SpecialType.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>导入内容</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:Wizard ID="WzdProductImport" runat="server" DisplaySideBar="false" OnNextButtonClick="WzdContentImport_NextButtonClick"
            OnFinishButtonClick="WzdContentImport_FinishButtonClick" StartNextButtonText="下一步" FinishPreviousButtonText="上一步" FinishCompleteButtonText="导入">
            <WizardSteps>
                <asp:WizardStep ID="WizardStep1" runat="server" Title="选择文件">
                    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
                        <ContentTemplate>
                            <p>栏目：<asp:DropDownList ID="DropContentNodeList" runat="server" AutoPostBack="true" DataTextField="NodeName" DataValueField="NodeId"
                                    OnSelectedIndexChanged="DropContentNodeList_SelectedIndexChanged" />
                                <pe:RequiredFieldValidator ID="ValrNodeList" runat="server" ControlToValidate="DropContentNodeList" ErrorMessage="请选择栏目！" Display="Dynamic" />
                                模型：<asp:DropDownList ID="DropModelList" runat="server" DataTextField="ModelName" DataValueField="ModelId" />
                                <pe:RequiredFieldValidator ID="ValrModelName" runat="server" ControlToValidate="DropModelList" ErrorMessage="请选择模型！" Display="Dynamic" /></p>
                        </ContentTemplate>
                    </asp:UpdatePanel>
                    <p>所属专题：<uc:SpecialType ID="SpecialType1" runat="server" /></p>
                    <p>Excel 文件（.xls）：<asp:FileUpload ID="UpExcellFile" runat="server" />
                        <pe:RequiredFieldValidator ID="ValrExcellFile" runat="server" ControlToValidate="UpExcellFile" ErrorMessage="请选择要导入的文件！" Display="Dynamic" /></p>
                </asp:WizardStep>
                <asp:WizardStep ID="WizardStep2" runat="server" Title="字段对应">
                    <table>
                        <asp:Repeater ID="RepeaterExcelFields" runat="server" OnItemDataBound="RepeaterExcelFields_ItemDataBound">
                            <ItemTemplate>
                                <tr><td><asp:Literal ID="LiteralTableField" runat="server" /><asp:Literal ID="LiteralShowNotes" runat="server" /></td>
                                    <td><asp:DropDownList ID="DropExcelFields" runat="server" />
                                        <asp:HiddenField ID="HdnFieldName" runat="server" /><asp:HiddenField ID="HdnFieldType" runat="server" />
                                        <asp:HiddenField ID="HdnFieldLevel" runat="server" /><asp:HiddenField ID="HdnEnableNull" runat="server" />
                                        <asp:HiddenField ID="HdnFieldTemp" runat="server" /></td></tr>
                            </ItemTemplate>
                        </asp:Repeater>
                    </table>
                </asp:WizardStep>
            </WizardSteps>
        </asp:Wizard>
    </form>
</body>
</html>
