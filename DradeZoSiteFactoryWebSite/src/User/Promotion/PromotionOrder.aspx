<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.User.Promotion.PromotionOrder" %>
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
        <p><asp:Literal ID="Literal2" runat="server" Text="下单时间从 " /><pe:DatePicker ID="DpkStartDate" runat="server" />
            <pe:RequiredFieldValidator ID="ValrDpkStartDate" runat="server" ControlToValidate="DpkStartDate" Display="Dynamic" ErrorMessage="请输入开始日期！" />
            <pe:RegexValidator ID="VdateStartDate" runat="server" ControlToValidate="DpkStartDate" ValidateType="Date" Display="Dynamic" ErrorMessage="请输入正确的日期！" />
            <asp:Literal ID="Literal3" runat="server" Text=" 到 " /><pe:DatePicker ID="DpkEndDate" runat="server" />
            <pe:RequiredFieldValidator ID="ValrDpkEndDate" runat="server" ControlToValidate="DpkEndDate" Display="Dynamic" ErrorMessage="请输入结束日期！" />
            <pe:RegexValidator ID="VdateEndDate" runat="server" ControlToValidate="DpkEndDate" ValidateType="Date" Display="Dynamic" ErrorMessage="请输入正确的日期！" />
            <asp:Literal ID="Literal4" runat="server" Text=" 订单状态：" /><asp:DropDownList ID="DropOrderStatus" runat="server" />
            <asp:Button ID="BtnSearch" runat="server" Text="查询" OnClick="BtnSearch_Click" /></p>
        <asp:HiddenField ID="HdnOrderType" runat="server" Value="99" />
        <asp:HiddenField ID="HdnListType" runat="server" Value="0" />
        <pe:ExtendedGridView ID="GdvPromotionOrder" runat="server" DataSourceID="OdsOrder" AutoGenerateColumns="false" AllowPaging="true"
            PageSize="20" ShowFooter="true" EmptyDataText="没有推广订单" OnRowDataBound="GdvPromotionOrder_RowDataBound" OnDataBound="GdvPromotionOrder_DataBound">
            <Columns>
                <asp:BoundField HeaderText="订单编号" DataField="OrderNum" />
                <asp:BoundField HeaderText="下单时间" DataField="InputTime" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                <asp:TemplateField HeaderText="订单状态"><ItemTemplate><pec:ExtendedLabel ID="LblOrderStatus" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="推广商品金额"><ItemTemplate><pec:ExtendedLabel ID="LblOrderMoney" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="佣金"><ItemTemplate><pec:ExtendedLabel ID="LblCommission" runat="server" /></ItemTemplate></asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsOrder" runat="server" TypeName="DradeZo.SiteFactory.Bll.Promotion.PromotionOrder"
            SelectMethod="GetUserPromotionOrderInfoList" SelectCountMethod="GetTotalOfPromotionOrder" EnablePaging="true"
            StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
            <SelectParameters>
                <asp:ControlParameter Name="orderType" ControlID="HdnOrderType" PropertyName="Value" Type="Int32" DefaultValue="99" />
                <asp:ControlParameter Name="listType" ControlID="HdnListType" PropertyName="Value" Type="Int32" DefaultValue="0" />
                <asp:ControlParameter Name="startDate" ControlID="DpkStartDate" PropertyName="Text" Type="DateTime" DefaultValue="0001-01-01" />
                <asp:ControlParameter Name="endDate" ControlID="DpkEndDate" PropertyName="Text" Type="DateTime" DefaultValue="0001-01-01" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <p><asp:Literal ID="Literal5" runat="server" Text="推广商品金额只计订单中的推广商品。" /></p>
    </form>
</body>
</html>
