<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.ProductImport" %>
<%@ Register TagPrefix="uc" TagName="SpecialType" Src="~/Controls/FieldControl/SpecialType.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>导入商品</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:Wizard ID="WzdProductImport" runat="server" DisplaySideBar="false" OnNextButtonClick="WzdProductImport_NextButtonClick"
            OnFinishButtonClick="WzdProductImport_FinishButtonClick" StartNextButtonText="下一步" FinishPreviousButtonText="上一步" FinishCompleteButtonText="导入">
            <WizardSteps>
                <asp:WizardStep ID="WizardStep1" runat="server" Title="选择文件">
                    <p>文件格式：<asp:DropDownList ID="dropFileType" runat="server">
                            <asp:ListItem Value="0">CSV</asp:ListItem><asp:ListItem Value="1">Excel</asp:ListItem><asp:ListItem Value="2">淘宝助理</asp:ListItem>
                            <asp:ListItem Value="3">拍拍助理</asp:ListItem><asp:ListItem Value="4">有啊助理</asp:ListItem>
                        </asp:DropDownList></p>
                    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
                        <ContentTemplate>
                            <p>栏目：<asp:DropDownList ID="DropShopNodeList" runat="server" AutoPostBack="true" DataTextField="NodeName" DataValueField="NodeId"
                                    OnSelectedIndexChanged="DropShopNodeList_SelectedIndexChanged" />
                                模型：<asp:DropDownList ID="DropModelList" runat="server" DataTextField="ModelName" DataValueField="ModelId" /></p>
                        </ContentTemplate>
                    </asp:UpdatePanel>
                    <p>所属专题：<uc:SpecialType ID="SpecialType1" runat="server" /></p>
                    <p>文件（.csv 或 .xls）：<asp:FileUpload ID="UpExcellFile" runat="server" /></p>
                </asp:WizardStep>
                <asp:WizardStep ID="WizardStep2" runat="server" Title="字段对应">
                    <table>
                        <asp:Repeater ID="RepeaterExcelFields" runat="server" OnItemDataBound="RepeaterExcelFields_ItemDataBound">
                            <ItemTemplate>
                                <tr><td><asp:Literal ID="LiteralTableField" runat="server" /></td><td><asp:DropDownList ID="DropExcelFields" runat="server" /></td></tr>
                            </ItemTemplate>
                        </asp:Repeater>
                    </table>
                </asp:WizardStep>
            </WizardSteps>
        </asp:Wizard>
    </form>
</body>
</html>
