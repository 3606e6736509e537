<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.User.Promotion.GatheringDetail" %>
<%@ Register TagPrefix="uc" TagName="UserAccordionNavigation" Src="~/Controls/UserAccordionNavigation.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <uc:UserAccordionNavigation ID="UserAccordionNavigation" runat="server" />
        <pe:ExtendedSiteMapPath ID="YourPosition" runat="server" />
        <table>
            <tr>
                <td><asp:Localize ID="Localize12" runat="server" Text="<%$ Resources:DynamicPageResources, User_Promotion_GatheringDetail_ApplyDetails %>" /></td>
                <td><asp:Localize ID="Localize13" runat="server" Text="提款记录" /></td>
                <td id="TabTitle2" runat="server"><asp:Localize ID="Localize14" runat="server" Text="<%$ Resources:DynamicPageResources, User_Promotion_GatheringDetail_apply %>" /></td>
            </tr>
            <tr>
                <td colspan="<%= ShowPayMonthly %>">
                    <p><asp:Localize ID="Localize1" runat="server" Text="<%$ Resources:DynamicPageResources, User_Promotion_GatheringDetail_CurrentBalance %>" />：<asp:Label ID="LblCurrentBalance" runat="server" /><asp:Localize ID="Localize6" runat="server" Text="元" />
                        <asp:Localize ID="Localize2" runat="server" Text="<%$ Resources:DynamicPageResources, User_Promotion_GatheringDetail_AvailableBalance %>" />：<asp:Label ID="LblAvailableBalance" runat="server" /><asp:Localize ID="Localize3" runat="server" Text="元" /></p>
                    <p><asp:Label ID="LblMinimumAmount" runat="server" Text="最低提款金额：" /><%= DradeZo.Framework.Components.SiteConfig.PromotionConfig.MinimumAmount.ToString("0.00") %>元
                        <asp:Label ID="LblUnitAmount" runat="server">提款金额须为<%= DradeZo.Framework.Components.SiteConfig.PromotionConfig.UnitAmount.ToString("0.00") %>元的整数倍</asp:Label></p>
                    <p><asp:Localize ID="Localize4" runat="server" Text="<%$ Resources:DynamicPageResources, User_Promotion_GatheringDetail_enteryouramount %>" />：<asp:TextBox ID="TxtMoney" runat="server" /><asp:Localize ID="Localize5" runat="server" Text="元" />
                        <pe:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TxtMoney" Display="Dynamic" ErrorMessage="请输入申请金额！" />
                        <pe:RegexValidator ID="Vmoney" runat="server" ControlToValidate="TxtMoney" ValidateType="Money" Display="Dynamic" ErrorMessage="请输入正确的金额！" />
                        <asp:Button ID="BtnAction" runat="server" Text="<%$ Resources:DynamicPageResources, User_Promotion_GatheringDetail_Submit %>" OnClick="BtnAction_Click" />
                        <asp:Localize ID="Localize16" runat="server" Text="" /></p>
                    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
                        <ContentTemplate>
                            <pe:ExtendedGridView ID="EgvApplyGathering" runat="server" DataSourceID="OdsApplyGathering" AutoGenerateColumns="false" AllowPaging="true"
                                PageSize="10" EmptyDataText="没有待审批的申请">
                                <Columns>
                                    <asp:BoundField HeaderText="<%$ Resources:DynamicPageResources, User_Promotion_GatheringDetail_applyID %>" DataField="ID" />
                                    <asp:BoundField HeaderText="<%$ Resources:DynamicPageResources, User_Promotion_GatheringDetail_ApplicationAmount %>" DataField="Amount" DataFormatString="{0:0.00}" />
                                    <asp:BoundField HeaderText="<%$ Resources:DynamicPageResources, User_Promotion_GatheringDetail_applyTime %>" DataField="CreateTime" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                                </Columns>
                            </pe:ExtendedGridView>
                            <asp:ObjectDataSource ID="OdsApplyGathering" runat="server" TypeName="DradeZo.SiteFactory.Bll.Promotion.ApplyGathering"
                                SelectMethod="GetApplyGatheringInfoList" SelectCountMethod="GetTotalOfApplyGatheringByTime" EnablePaging="true"
                                StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
                                <SelectParameters>
                                    <asp:ControlParameter Name="userName" ControlID="HdnKey" PropertyName="Value" DefaultValue="" ConvertEmptyStringToNull="false" />
                                    <asp:ControlParameter Name="state" ControlID="HdnState" PropertyName="Value" DefaultValue="0" />
                                    <asp:Parameter Name="startDate" Type="DateTime" DefaultValue="0001-01-01" />
                                    <asp:Parameter Name="endDate" Type="DateTime" DefaultValue="0001-01-01" />
                                </SelectParameters>
                            </asp:ObjectDataSource>
                        </ContentTemplate>
                    </asp:UpdatePanel>
                    <p><asp:Localize ID="Localize10" runat="server" Text="<%$ Resources:DynamicPageResources, User_Promotion_GatheringDetail_Starttime %>" />：<pe:DatePicker ID="DpkStartDate" runat="server" />
                        <pe:RequiredFieldValidator ID="ValrDpkStartDate" runat="server" ControlToValidate="DpkStartDate" Display="Dynamic" ErrorMessage="请输入开始日期！" ValidationGroup="Search" />
                        <pe:RegexValidator ID="VdateStartDate" runat="server" ControlToValidate="DpkStartDate" ValidateType="Date" Display="Dynamic" ErrorMessage="请输入正确的日期！" ValidationGroup="Search" />
                        <asp:Localize ID="Localize11" runat="server" Text="<%$ Resources:DynamicPageResources, User_Promotion_GatheringDetail_Endtime %>" />：<pe:DatePicker ID="DpkEndDate" runat="server" />
                        <pe:RequiredFieldValidator ID="ValrDpkEndDate" runat="server" ControlToValidate="DpkEndDate" Display="Dynamic" ErrorMessage="请输入结束日期！" ValidationGroup="Search" />
                        <pe:RegexValidator ID="VdateEndDate" runat="server" ControlToValidate="DpkEndDate" ValidateType="Date" Display="Dynamic" ErrorMessage="请输入正确的日期！" ValidationGroup="Search" />
                        <asp:Button ID="BtnSearch" runat="server" Text="<%$ Resources:DynamicPageResources, User_Promotion_GatheringDetail_Query %>" ValidationGroup="Search" OnClick="BtnSearch_Click" /></p>
                    <asp:UpdatePanel ID="UpdatePanel2" runat="server">
                        <ContentTemplate>
                            <pe:ExtendedGridView ID="EgvGatheringDetail" runat="server" DataSourceID="OdsGahteringDetail" AutoGenerateColumns="false" AllowPaging="true"
                                PageSize="10" EmptyDataText="没有提款记录" OnRowDataBound="EgvGatheringDetail_RowDataBound">
                                <Columns>
                                    <asp:BoundField HeaderText="<%$ Resources:DynamicPageResources, User_Promotion_GatheringDetail_applyID %>" DataField="ID" />
                                    <asp:BoundField HeaderText="<%$ Resources:DynamicPageResources, User_Promotion_GatheringDetail_ApplicationAmount %>" DataField="Amount" DataFormatString="{0:0.00}" />
                                    <asp:BoundField HeaderText="<%$ Resources:DynamicPageResources, User_Promotion_GatheringDetail_ActuallyPaid %>" DataField="RealityAmount" DataFormatString="{0:0.00}" />
                                    <asp:BoundField HeaderText="<%$ Resources:DynamicPageResources, User_Promotion_GatheringDetail_OperatingTime %>" DataField="RemittancesTime" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                                    <asp:TemplateField HeaderText="<%$ Resources:DynamicPageResources, User_Promotion_GatheringDetail_State %>"><ItemTemplate><asp:Label ID="LabState" runat="server" /></ItemTemplate></asp:TemplateField>
                                    <asp:BoundField HeaderText="<%$ Resources:DynamicPageResources, User_Promotion_GatheringDetail_Remark %>" DataField="Remark" />
                                </Columns>
                            </pe:ExtendedGridView>
                            <asp:ObjectDataSource ID="OdsGahteringDetail" runat="server" TypeName="DradeZo.SiteFactory.Bll.Promotion.ApplyGathering"
                                SelectMethod="GetApplyGatheringInfoList" SelectCountMethod="GetTotalOfApplyGatheringByTime" EnablePaging="true"
                                StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
                                <SelectParameters>
                                    <asp:ControlParameter Name="userName" ControlID="HdnKey" PropertyName="Value" DefaultValue="" ConvertEmptyStringToNull="false" />
                                    <asp:Parameter Name="state" DefaultValue="2" />
                                    <asp:ControlParameter Name="startDate" ControlID="DpkStartDate" PropertyName="Text" Type="DateTime" DefaultValue="0001-01-01" />
                                    <asp:ControlParameter Name="endDate" ControlID="DpkEndDate" PropertyName="Text" Type="DateTime" DefaultValue="0001-01-01" />
                                </SelectParameters>
                            </asp:ObjectDataSource>
                        </ContentTemplate>
                    </asp:UpdatePanel>
                </td>
            </tr>
        </table>
        <asp:HiddenField ID="HdnKey" runat="server" />
        <asp:HiddenField ID="HdnState" runat="server" Value="0" />
    </form>
</body>
</html>
