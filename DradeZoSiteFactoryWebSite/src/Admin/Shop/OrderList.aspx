<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.OrderList" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>订单管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <ul class="tabs">
            <pec:ExtendedLiteral ID="LtrAll" runat="server" BeginTag="&lt;li " />><asp:LinkButton ID="LinkAll" runat="server" CommandArgument="0" OnClick="ShowBookmarks">所有订单</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LtrUnSureOrder" runat="server" BeginTag="&lt;li " />><asp:LinkButton ID="LinkUnSureOrder" runat="server" CommandArgument="4" OnClick="ShowBookmarks">待确认</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LtrUnPayOrder" runat="server" BeginTag="&lt;li " />><asp:LinkButton ID="LinkUnPay" runat="server" CommandArgument="5" OnClick="ShowBookmarks">待付款</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LtrUnPayFinish" runat="server" BeginTag="&lt;li " />><asp:LinkButton ID="LinkUnPayFinish" runat="server" CommandArgument="6" OnClick="ShowBookmarks">已付部分款项</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LtrUnSend" runat="server" BeginTag="&lt;li " />><asp:LinkButton ID="LinkUnSend" runat="server" CommandArgument="7" OnClick="ShowBookmarks">待发货</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LtrPartialSend" runat="server" BeginTag="&lt;li " />><asp:LinkButton ID="LinkPartialSend" runat="server" CommandArgument="21" OnClick="ShowBookmarks">部分发货</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LtrUnSign" runat="server" BeginTag="&lt;li " />><asp:LinkButton ID="LinkUnSign" runat="server" CommandArgument="8" OnClick="ShowBookmarks">未签收</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LtrUnInvoice" runat="server" BeginTag="&lt;li " />><asp:LinkButton ID="LinkUnInvoice" runat="server" CommandArgument="9" OnClick="ShowBookmarks">未开发票</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LtrUnFinish" runat="server" BeginTag="&lt;li " />><asp:LinkButton ID="LinkUnFinish" runat="server" CommandArgument="11" OnClick="ShowBookmarks">未结清</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LtrSend" runat="server" BeginTag="&lt;li " />><asp:LinkButton ID="LinkSend" runat="server" CommandArgument="13" OnClick="ShowBookmarks">已发货</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LtrSign" runat="server" BeginTag="&lt;li " />><asp:LinkButton ID="LinkSign" runat="server" CommandArgument="14" OnClick="ShowBookmarks">已签收</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LtrFinish" runat="server" BeginTag="&lt;li " />><asp:LinkButton ID="LinkFinish" runat="server" CommandArgument="12" OnClick="ShowBookmarks">已结清</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="Ltrzf" runat="server" BeginTag="&lt;li " />><asp:LinkButton ID="Linkzf" runat="server" CommandArgument="16" OnClick="ShowBookmarks">作废</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LtrStop" runat="server" BeginTag="&lt;li " />><asp:LinkButton ID="LinkStop" runat="server" CommandArgument="17" OnClick="ShowBookmarks">暂停</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LtrDelete" runat="server" BeginTag="&lt;li " />><asp:LinkButton ID="LinkDelete" runat="server" CommandArgument="19" OnClick="ShowBookmarks">已删除</asp:LinkButton></li>
        </ul>
        <pe:ExtendedGridView ID="GdvOrderList" runat="server" DataSourceID="OdsOrder" DataKeyNames="OrderId" AutoGenerateColumns="false" AutoGenerateCheckBoxColumn="true"
            AllowPaging="true" PageSize="20" ShowFooter="true" EmptyDataText="没有订单！" OnRowDataBound="GdvOrderList_RowDataBound" OnDataBound="GdvOrderList_DataBound">
            <Columns>
                <asp:HyperLinkField DataTextField="OrderNum" HeaderText="订单编号" DataNavigateUrlFields="OrderId" DataNavigateUrlFormatString="OrderManage.aspx?OrderID={0}" />
                <asp:BoundField DataField="ClientName" HeaderText="客户名称" />
                <asp:BoundField DataField="UserName" HeaderText="会员名" />
                <asp:BoundField DataField="InputTime" HeaderText="下单时间" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                <asp:BoundField DataField="MoneyTotal" HeaderText="订单金额" DataFormatString="{0:N2}" />
                <asp:BoundField DataField="MoneyReceipt" HeaderText="已收款" DataFormatString="{0:N2}" />
                <asp:CheckBoxField DataField="NeedInvoice" HeaderText="需要发票" />
                <asp:CheckBoxField DataField="Invoiced" HeaderText="已开发票" />
                <asp:TemplateField HeaderText="订单状态"><ItemTemplate><asp:Label ID="LblOrderStatus" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="付款状态"><ItemTemplate><asp:Label ID="LblPayStatus" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="物流状态"><ItemTemplate><asp:Label ID="LblDeliverStatus" runat="server" /></ItemTemplate></asp:TemplateField>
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
        <p><pec:ExtendedButton ID="BtnDelete" runat="server" Text="删除选中的订单" OnClick="BtnDelete_Click" OnClientClick="return confirm('确定要删除选中的订单吗？');" />
            <pec:ExtendedButton ID="BtnDeleteTrue" runat="server" Text="彻底删除" OnClick="BtnDeleteTrue_Click" OnClientClick="return confirm('确定要彻底删除选中的订单吗？');" />
            <pec:ExtendedButton ID="BtnResume" runat="server" Text="恢复选中的订单" OnClick="BtnResume_Click" />
            <asp:Button ID="BtnAddOrder" runat="server" Text="添加订单" OnClick="BtnAddOrder_Click" /></p>
    </form>
</body>
</html>
