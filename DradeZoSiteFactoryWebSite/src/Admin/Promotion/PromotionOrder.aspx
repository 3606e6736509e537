<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Promotion.PromotionOrder" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>推广订单</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <ul>
            <pec:ExtendedLiteral ID="LtrAll" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkAll" runat="server" CommandArgument="0" OnClick="ShowBookmarks">所有订单</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LtrUnSureOrder" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkUnSureOrder" runat="server" CommandArgument="4" OnClick="ShowBookmarks">未确认</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LtrUnPayOrder" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkUnPay" runat="server" CommandArgument="5" OnClick="ShowBookmarks">未付款</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LtrUnPayFinish" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkUnPayFinish" runat="server" CommandArgument="6" OnClick="ShowBookmarks">已付部分款</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LtrUnSend" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkUnSend" runat="server" CommandArgument="7" OnClick="ShowBookmarks">等待发货</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LtrUnSign" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkUnSign" runat="server" CommandArgument="8" OnClick="ShowBookmarks">已发货未签收</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LtrUnFinish" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkUnFinish" runat="server" CommandArgument="11" OnClick="ShowBookmarks">已签收未结清</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LtrFinish" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkFinish" runat="server" CommandArgument="12" OnClick="ShowBookmarks">已结清</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LtrSend" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkSend" runat="server" CommandArgument="13" OnClick="ShowBookmarks">已发货</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LtrSign" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkSign" runat="server" CommandArgument="14" OnClick="ShowBookmarks">已签收</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="Ltrzf" runat="server" BeginTag="<li " />><asp:LinkButton ID="Linkzf" runat="server" CommandArgument="16" OnClick="ShowBookmarks">已作废</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LtrStop" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkStop" runat="server" CommandArgument="17" OnClick="ShowBookmarks">已暂停</asp:LinkButton></li>
        </ul>
        <pe:ExtendedGridView ID="GdvPromotionOrder" runat="server" DataSourceID="OdsOrder" AutoGenerateColumns="false" AllowPaging="true"
            PageSize="20" ShowFooter="true" EmptyDataText="没有推广订单" OnRowDataBound="GdvPromotionOrder_RowDataBound" OnDataBound="GdvPromotionOrder_DataBound">
            <Columns>
                <asp:BoundField HeaderText="订单编号" DataField="OrderNum" />
                <asp:BoundField HeaderText="推广人" DataField="PromotionUser" />
                <asp:BoundField HeaderText="客户名称" DataField="ClientName" />
                <asp:BoundField HeaderText="下单时间" DataField="InputTime" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                <asp:TemplateField HeaderText="推广商品金额"><ItemTemplate><pec:ExtendedLabel ID="LblOrderMoney" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="佣金"><ItemTemplate><pec:ExtendedLabel ID="LblCommission" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="订单状态"><ItemTemplate><pec:ExtendedLabel ID="LblOrderStatus" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="付款状态"><ItemTemplate><pec:ExtendedLabel ID="LblPayStatus" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="物流状态"><ItemTemplate><pec:ExtendedLabel ID="LblDeliverStatus" runat="server" /></ItemTemplate></asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:HiddenField ID="HdnOrderType" runat="server" Value="0" />
        <asp:ObjectDataSource ID="OdsOrder" runat="server" TypeName="DradeZo.SiteFactory.Bll.Promotion.PromotionOrder"
            SelectMethod="GetPromotionOrderInfoList" SelectCountMethod="GetTotalOfPromotionOrder" EnablePaging="true"
            StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
            <SelectParameters>
                <asp:ControlParameter Name="orderType" ControlID="HdnOrderType" PropertyName="Value" Type="Int32" DefaultValue="0" />
                <asp:QueryStringParameter Name="listType" QueryStringField="ListType" Type="Int32" DefaultValue="0" />
                <asp:QueryStringParameter Name="keyWord" QueryStringField="KeyWord" DefaultValue="" ConvertEmptyStringToNull="false" />
            </SelectParameters>
        </asp:ObjectDataSource>
    </form>
</body>
</html>
