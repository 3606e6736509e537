<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.InvoiceItemList" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>发票列表</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <ul>
            <pec:ExtendedLiteral ID="LitAll" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkAll" runat="server" CommandArgument="0" OnClick="ShowBookmarks">所有发票</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="Litds" runat="server" BeginTag="<li " />><asp:LinkButton ID="Linkds" runat="server" CommandArgument="3" OnClick="ShowBookmarks">地税普通发票</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="Litpf" runat="server" BeginTag="<li " />><asp:LinkButton ID="Linkpf" runat="server" CommandArgument="4" OnClick="ShowBookmarks">国税普通发票</asp:LinkButton></li>
            <pec:ExtendedLiteral ID="Litzf" runat="server" BeginTag="<li " />><asp:LinkButton ID="Linkzf" runat="server" CommandArgument="5" OnClick="ShowBookmarks">增值税发票</asp:LinkButton></li>
        </ul>
        <pe:ExtendedGridView ID="EgvInvoice" runat="server" DataSourceID="OdsInvoice" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" EmptyDataText="没有发票！">
            <Columns>
                <asp:HyperLinkField DataTextField="OrderNum" HeaderText="订单编号" DataNavigateUrlFields="OrderId" DataNavigateUrlFormatString="OrderManage.aspx?OrderID={0}" />
                <asp:BoundField DataField="ClientName" HeaderText="客户名称" />
                <asp:BoundField DataField="UserName" HeaderText="用户名" />
                <asp:TemplateField HeaderText="发票类型"><ItemTemplate><%# GetInvoiceType((int)Eval("InvoiceType")) %></ItemTemplate></asp:TemplateField>
                <asp:HyperLinkField DataTextField="InvoiceNum" HeaderText="发票号码" DataNavigateUrlFields="InvoiceId" DataNavigateUrlFormatString="InvoiceItemDetail.aspx?InvoiceID={0}" />
                <asp:BoundField DataField="InvoiceTitle" HeaderText="发票抬头" />
                <asp:BoundField DataField="TotalMoney" HeaderText="发票金额" DataFormatString="{0:N2}" />
                <asp:BoundField DataField="InvoiceDate" HeaderText="开票日期" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="Drawer" HeaderText="开票人" />
            </Columns>
        </pe:ExtendedGridView>
        <asp:HiddenField ID="HdnType" runat="server" Value="0" />
        <asp:ObjectDataSource ID="OdsInvoice" runat="server" TypeName="DradeZo.SiteFactory.Bll.Shop.Invoice" SelectMethod="GetList" SelectCountMethod="GetTotalOfInvoice"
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
