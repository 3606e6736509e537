<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.User.Promotion.CommissionDetail" %>
<%@ Register TagPrefix="uc" TagName="UserAccordionNavigation" Src="~/Controls/UserAccordionNavigation.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <uc:UserAccordionNavigation ID="UserAccordionNavigation" runat="server" />
        <pe:ExtendedSiteMapPath ID="YourPosition" runat="server" />
        <p><asp:Localize ID="Localize2" runat="server" Text="交易时间从 " /><pe:DatePicker ID="DpkStartDate" runat="server" />
            <pe:RequiredFieldValidator ID="ValrDpkStartDate" runat="server" ControlToValidate="DpkStartDate" Display="Dynamic" ErrorMessage="请输入开始日期！" />
            <pe:RegexValidator ID="VdateStartDate" runat="server" ControlToValidate="DpkStartDate" ValidateType="Date" Display="Dynamic" ErrorMessage="请输入正确的日期！" />
            <asp:Localize ID="Localize3" runat="server" Text=" 到 " /><pe:DatePicker ID="DpkEndDate" runat="server" />
            <pe:RequiredFieldValidator ID="ValrDpkEndDate" runat="server" ControlToValidate="DpkEndDate" Display="Dynamic" ErrorMessage="请输入结束日期！" />
            <pe:RegexValidator ID="VdateEndDate" runat="server" ControlToValidate="DpkEndDate" ValidateType="Date" Display="Dynamic" ErrorMessage="请输入正确的日期！" />
            <asp:Button ID="BtnSearch" runat="server" Text="查询" OnClick="BtnSearch_Click" /></p>
        <h3><asp:Literal ID="Literal1" runat="server" Text="订单佣金明细" /></h3>
        <asp:HiddenField ID="HdnCommissionStatus" runat="server" Value="0" />
        <asp:HiddenField ID="HdnListType" runat="server" Value="0" />
        <pe:ExtendedGridView ID="GdvCommissionDetail" runat="server" DataSourceID="OdsCommission" AutoGenerateColumns="false" AllowPaging="true"
            PageSize="20" ShowFooter="true" EmptyDataText="没有订单佣金" OnRowDataBound="GdvCommissionDetail_RowDataBound" OnDataBound="GdvCommissionDetail_DataBound">
            <Columns>
                <asp:TemplateField HeaderText="商品名称"><ItemTemplate><pec:ExtendedLabel ID="LblProductName" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="单价"><ItemTemplate><pec:ExtendedLabel ID="LblPrice" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="数量"><ItemTemplate><pec:ExtendedLabel ID="LblAmount" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="佣金类型"><ItemTemplate><pec:ExtendedLabel ID="LblCommissionType" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="佣金设置"><ItemTemplate><pec:ExtendedLabel ID="LblRate" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="佣金"><ItemTemplate><pec:ExtendedLabel ID="LblCommission" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="状态"><ItemTemplate><pec:ExtendedLabel ID="LblStatus" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:BoundField HeaderText="交易时间" DataField="CreateTime" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsCommission" runat="server" TypeName="DradeZo.SiteFactory.Bll.Promotion.CommissionDetailManage"
            SelectMethod="GetUserCommissionInfoList" SelectCountMethod="GetTotalOfCommission" EnablePaging="true"
            StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
            <SelectParameters>
                <asp:ControlParameter Name="commissionStatus" ControlID="HdnCommissionStatus" PropertyName="Value" Type="Int32" DefaultValue="0" />
                <asp:ControlParameter Name="listType" ControlID="HdnListType" PropertyName="Value" Type="Int32" DefaultValue="0" />
                <asp:ControlParameter Name="startDate" ControlID="DpkStartDate" PropertyName="Text" Type="DateTime" DefaultValue="0001-01-01" />
                <asp:ControlParameter Name="endDate" ControlID="DpkEndDate" PropertyName="Text" Type="DateTime" DefaultValue="0001-01-01" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <p><asp:Literal ID="Literal2" runat="server" Text="佣金按件计：每件佣金 × 数量。" /><asp:Literal ID="Literal3" runat="server" Text="已提现的佣金已结算到提款申请。" /></p>
    </form>
</body>
</html>
