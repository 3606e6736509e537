<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.DeliverItemList" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>发退货记录</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <ul>
            <pec:ExtendedLiteral ID="LitAll" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkAll" runat="server" CommandArgument="0" OnClick="ShowBookmarks">所有记录</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LitConsignment" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkConsignment" runat="server" CommandArgument="3" OnClick="ShowBookmarks">发货记录</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="LitHandBack" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkHandBack" runat="server" CommandArgument="4" OnClick="ShowBookmarks">退货记录</asp:LinkButton></li>
        </ul>
        <pe:ExtendedGridView ID="EgvDeliverItem" runat="server" DataSourceID="OdsDeliverItem" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
            EmptyDataText="没有发退货记录！" OnRowDataBound="EgvDeliverItem_OnRowDataBound">
            <Columns>
                <asp:BoundField DataField="DeliverDate" HeaderText="日期" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:HyperLinkField DataTextField="OrderNum" HeaderText="订单编号" DataNavigateUrlFields="OrderId" DataNavigateUrlFormatString="OrderManage.aspx?OrderID={0}" />
                <asp:BoundField DataField="ClientName" HeaderText="客户名称" />
                <asp:BoundField DataField="UserName" HeaderText="用户名" />
                <asp:TemplateField HeaderText="方向"><ItemTemplate><%# (int)Eval("DeliverDirection") == 2 ? "退货" : "发货" %></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="HandlerName" HeaderText="经手人" />
                <asp:TemplateField HeaderText="快递公司"><ItemTemplate><asp:Literal ID="LitExpressCompany" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:HyperLinkField DataTextField="ExpressNumber" HeaderText="快递单号" DataNavigateUrlFields="DeliverId" DataNavigateUrlFormatString="DeliverItemDetail.aspx?DeliverItemID={0}" />
                <asp:BoundField DataField="Inputer" HeaderText="录入者" />
            </Columns>
        </pe:ExtendedGridView>
        <asp:HiddenField ID="HdnType" runat="server" Value="0" />
        <asp:ObjectDataSource ID="OdsDeliverItem" runat="server" TypeName="DradeZo.SiteFactory.Bll.Shop.DeliverItem" SelectMethod="GetList" SelectCountMethod="GetTotalOfDeliverItem"
            EnablePaging="true" StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
            <SelectParameters>
                <asp:ControlParameter Name="type" ControlID="HdnType" PropertyName="Value" Type="Int32" />
                <asp:QueryStringParameter Name="field" QueryStringField="Field" DefaultValue="" />
                <asp:QueryStringParameter Name="keyword" QueryStringField="Keyword" DefaultValue="" />
            </SelectParameters>
        </asp:ObjectDataSource>
    </form>
</body>
</html>
