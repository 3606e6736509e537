<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Promotion.ApplyGatheringLog" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>提现记录管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <ul>
            <pec:ExtendedLiteral ID="LtrAll" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkAll" runat="server" CommandArgument="-2" OnClick="ShowBookmarks">所有申请</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LtrApply" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkApply" runat="server" CommandArgument="0" OnClick="ShowBookmarks">待审批</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LtrApproval" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkApproval" runat="server" CommandArgument="1" OnClick="ShowBookmarks">已审批待支付</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LtrRemittances" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkRemittances" runat="server" CommandArgument="2" OnClick="ShowBookmarks">已汇款</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LtrNoPass" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkNoPass" runat="server" CommandArgument="-1" OnClick="ShowBookmarks">已拒绝</asp:LinkButton></li>
        </ul>
        <pe:ExtendedGridView ID="EgvApplyGathering" runat="server" DataSourceID="OdsApplyGathering" DataKeyNames="ID" AutoGenerateColumns="false"
            AllowPaging="true" PageSize="20" EmptyDataText="没有提取佣金的申请" OnRowCommand="EgvApplyGathering_RowCommand" OnRowDataBound="EgvApplyGathering_RowDataBound">
            <Columns>
                <asp:BoundField HeaderText="ID" DataField="ID" />
                <asp:BoundField HeaderText="会员名" DataField="UserName" />
                <asp:BoundField HeaderText="申请金额" DataField="Amount" DataFormatString="{0:0.00}" />
                <asp:BoundField HeaderText="申请时间" DataField="CreateTime" DataFormatString="{0:yyyy-MM-dd HH:mm:ss}" />
                <asp:TemplateField HeaderText="当前余额">
                    <ItemTemplate><asp:Label ID="LblBalance" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="状态">
                    <ItemTemplate><%# DradeZo.SiteFactory.Bll.Promotion.ApplyGathering.GetState((int)Eval("State")) %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <pec:ExtendedAnchor ID="ModifyApply" runat="server" HRef='<%# "PaymentAction.aspx?Id=" + Eval("ID") %>'>审核</pec:ExtendedAnchor>
                        <pec:ExtendedAnchor ID="ShowInfo" runat="server" HRef='<%# "ShowGatheringDetail.aspx?Id=" + Eval("ID") %>'>查看</pec:ExtendedAnchor>
                        <asp:LinkButton ID="LbtnNoPass" runat="server" Text="不通过" CommandName="NoPass" CommandArgument='<%# Eval("ID") + "&-1" %>'
                            Visible='<%# (int)Eval("State") == 0 %>' OnClientClick="return confirm('确定不通过此申请吗？');" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsApplyGathering" runat="server" TypeName="DradeZo.SiteFactory.Bll.Promotion.ApplyGathering"
            SelectMethod="GetApplyGatheringInfoList" SelectCountMethod="GetTotalOfApplyGathering" EnablePaging="true"
            StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
            <SelectParameters>
                <asp:ControlParameter Name="state" ControlID="HdnKey" PropertyName="Value" DefaultValue="-2" />
                <asp:QueryStringParameter Name="sortType" QueryStringField="SortType" DefaultValue="1" />
                <asp:QueryStringParameter Name="keyWords" QueryStringField="KeyWord" DefaultValue="" ConvertEmptyStringToNull="false" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <asp:HiddenField ID="HdnKey" runat="server" Value="-2" />
        <asp:HiddenField ID="HdnState" runat="server" />
        <asp:Button ID="EBtnConfirmed" runat="server" Text="批量确认汇款" OnClick="EBtnConfirmed_Click" />
        <asp:Button ID="EBtnBatchApply" runat="server" Text="批量拒绝" Visible="false" OnClick="EBtnBatchApply_Click" />
        <asp:Button ID="BtnExportExcel" runat="server" Text="导出到Excel" Visible="false" OnClick="BtnExportExcel_Click" />
    </form>
</body>
</html>
