<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.User.Shop.CreditsProductOrderList" %>
<%@ Register TagPrefix="uc" TagName="UserAccordionNavigation" Src="~/Controls/UserAccordionNavigation.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <uc:UserAccordionNavigation ID="UserCenterNavigation" runat="server" />
        <pe:ExtendedSiteMapPath ID="YourPosition" runat="server" />
        <p><a href="javascript:__doPostBack('ClientDoPostBack','0')"><asp:Literal ID="Literal1" runat="server" Text="<%$ Resources:DynamicPageResources, User_Shop_OrderList_AllOrder %>" /></a>
            <a href="javascript:__doPostBack('ClientDoPostBack','1')"><asp:Literal ID="Literal2" runat="server" Text="<%$ Resources:DynamicPageResources, User_Shop_OrderList_UnSureOrder %>" /></a>
            <a href="javascript:__doPostBack('ClientDoPostBack','3')"><asp:Literal ID="Literal4" runat="server" Text="<%$ Resources:DynamicPageResources, User_Shop_OrderList_UnSend %>" /></a>
            <a href="javascript:__doPostBack('ClientDoPostBack','4')"><asp:Literal ID="Literal5" runat="server" Text="<%$ Resources:DynamicPageResources, User_Shop_OrderList_Send %>" /></a>
            <a href="javascript:__doPostBack('ClientDoPostBack','6')"><asp:Literal ID="Literal7" runat="server" Text="<%$ Resources:DynamicPageResources, User_Shop_OrderList_Finish %>" /></a></p>
        <asp:HiddenField ID="HdnTabId" runat="server" />
        <asp:HiddenField ID="HdnType" runat="server" Value="0" />
        <asp:HiddenField ID="HdnUserName" runat="server" />
        <pe:ExtendedGridView ID="EgvOrders" runat="server" DataSourceID="OdsOrders" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
            ShowFooter="true" DataKeyNames="OrderId" EmptyDataText="没有积分商品订单！" OnRowDataBound="EgvOrders_RowDataBound" OnDataBound="EgvOrders_DataBound">
            <Columns>
                <asp:HyperLinkField HeaderText="订单编号" DataTextField="OrderNum" DataNavigateUrlFields="OrderId" DataNavigateUrlFormatString="ShowCreditsProductOrder.aspx?OrderID={0}" />
                <asp:BoundField HeaderText="下单时间" DataField="InputTime" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                <asp:BoundField HeaderText="收货人" DataField="ContacterName" />
                <asp:BoundField HeaderText="收货地址" DataField="Address" />
                <asp:TemplateField HeaderText="订单状态"><ItemTemplate><asp:Label ID="LblOrderStatus" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="物流状态"><ItemTemplate><asp:Label ID="LblDeliverStatus" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:BoundField HeaderText="备注" DataField="Memo" />
                <asp:HyperLinkField HeaderText="操作" Text="查看" DataNavigateUrlFields="OrderId" DataNavigateUrlFormatString="ShowCreditsProductOrder.aspx?OrderID={0}" />
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsOrders" runat="server" TypeName="DradeZo.SiteFactory.Bll.Shop.Order" SelectMethod="GetList"
            SelectCountMethod="GetTotalOfOrders" EnablePaging="true" StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
            <SelectParameters>
                <asp:ControlParameter Name="searchType" ControlID="HdnType" PropertyName="Value" Type="Int32" DefaultValue="0" />
                <asp:Parameter Name="range" Type="Int32" DefaultValue="0" />
                <asp:Parameter Name="field" Type="String" DefaultValue="RealUserName" />
                <asp:ControlParameter Name="keyword" ControlID="HdnUserName" PropertyName="Value" Type="String" />
                <asp:Parameter Name="action" Type="String" DefaultValue="CreditProduct" />
            </SelectParameters>
        </asp:ObjectDataSource>
    </form>
</body>
</html>
