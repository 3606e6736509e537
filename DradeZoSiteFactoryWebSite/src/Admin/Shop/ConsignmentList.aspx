<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.ConsignmentList" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>发货管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <ul>
            <pec:ExtendedLiteral ID="LtrAllOrder" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkAll" runat="server" CommandArgument="0" OnClick="ShowBookmarks">所有订单</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LtrUnSender" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkUnSend" runat="server" CommandArgument="7" OnClick="ShowBookmarks">待发货</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LtrUnSign" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkUnSign" runat="server" CommandArgument="8" OnClick="ShowBookmarks">待收货</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LtrParticalSend" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkParticalSend" runat="server" CommandArgument="21" OnClick="ShowBookmarks">部分发货</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LtrSend" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkSend" runat="server" CommandArgument="13" OnClick="ShowBookmarks">已发货</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LtrSign" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkSign" runat="server" CommandArgument="14" OnClick="ShowBookmarks">已签收</asp:LinkButton></li>
        </ul>
        <pe:ExtendedGridView ID="GdvOrderList" runat="server" DataSourceID="OdsOrder" DataKeyNames="OrderId" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
            EmptyDataText="没有订单！" OnRowDataBound="GdvOrderList_RowDataBound">
            <Columns>
                <asp:HyperLinkField DataTextField="OrderNum" HeaderText="订单编号" DataNavigateUrlFields="OrderId" DataNavigateUrlFormatString="ConsignmentManage.aspx?OrderID={0}" />
                <asp:BoundField DataField="ClientName" HeaderText="客户名称" />
                <asp:BoundField DataField="UserName" HeaderText="会员名" />
                <asp:BoundField DataField="ContacterName" HeaderText="收货人" />
                <asp:BoundField DataField="InputTime" HeaderText="下单时间" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="MoneyTotal" HeaderText="订单金额" DataFormatString="{0:N2}" />
                <asp:BoundField DataField="MoneyReceipt" HeaderText="已收款" DataFormatString="{0:N2}" />
                <asp:TemplateField HeaderText="付款/物流状态"><ItemTemplate><asp:Label ID="LblPayStatus" runat="server" /> <asp:Label ID="LblDeliverStatus" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:BoundField HeaderText="已打印" />
                <asp:TemplateField HeaderText="打印时间"><ItemTemplate><asp:Label ID="LblPrintTime" runat="server" /></ItemTemplate></asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:HiddenField ID="HdnOrderType" runat="server" Value="0" />
        <asp:ObjectDataSource ID="OdsOrder" runat="server" TypeName="DradeZo.SiteFactory.Bll.Shop.Order" SelectMethod="GetList" SelectCountMethod="GetTotalOfOrders"
            EnablePaging="true" StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
            <SelectParameters>
                <asp:ControlParameter Name="searchType" ControlID="HdnOrderType" PropertyName="Value" DefaultValue="0" Type="Int32" />
                <asp:QueryStringParameter Name="range" QueryStringField="SearchType" DefaultValue="0" Type="Int32" />
                <asp:QueryStringParameter Name="field" QueryStringField="Field" DefaultValue="" Type="String" />
                <asp:QueryStringParameter Name="keyword" QueryStringField="KeyWord" DefaultValue="" Type="String" />
                <asp:QueryStringParameter Name="action" QueryStringField="Action" DefaultValue="" Type="String" />
            </SelectParameters>
        </asp:ObjectDataSource>
    </form>
</body>
</html>
