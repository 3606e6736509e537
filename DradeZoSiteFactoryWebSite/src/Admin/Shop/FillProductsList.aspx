<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.FillProductsList" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>缺货商品</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <p><asp:RadioButtonList ID="radioOutOfStock" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                <asp:ListItem Value="0" Selected="True">库存少于已订购数的商品</asp:ListItem><asp:ListItem Value="1">库存达到报警下限的商品</asp:ListItem>
            </asp:RadioButtonList>
            <pec:ExtendedButton ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" /></p>
        <pe:ExtendedGridView ID="GdvProductList" runat="server" DataSourceID="OdsProductList" DataKeyNames="ProductId" AutoGenerateColumns="false"
            AutoGenerateCheckBoxColumn="true" AllowPaging="true" PageSize="20" EmptyDataText="没有需补货的商品！" OnRowDataBound="GdvProductList_RowDataBound">
            <Columns>
                <asp:BoundField DataField="ProductId" HeaderText="ID" />
                <asp:TemplateField HeaderText="图片"><ItemTemplate><pec:ExtendedImage ID="extendedImage" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="商品名称"><ItemTemplate><asp:HyperLink ID="LnkProductName" runat="server" /><asp:Label ID="LblProductAttribute" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="PorudctNum" HeaderText="编号" />
                <asp:BoundField DataField="BarCode" HeaderText="条形码" />
                <asp:BoundField DataField="Property" HeaderText="属性" />
                <asp:BoundField DataField="BuyNum" HeaderText="已订购" />
                <asp:BoundField DataField="Stocks" HeaderText="库存" />
                <asp:BoundField HeaderText="缺货数" />
                <asp:BoundField DataField="Unit" HeaderText="单位" />
            </Columns>
        </pe:ExtendedGridView>
        <asp:HiddenField ID="HdnSearchType" runat="server" Value="0" />
        <asp:ObjectDataSource ID="OdsProductList" runat="server" TypeName="DradeZo.SiteFactory.Bll.Shop.Product" SelectMethod="GetFillProducdtList">
            <SelectParameters>
                <asp:Parameter Name="startRowIndexId" Type="Int32" DefaultValue="0" />
                <asp:Parameter Name="maxNumberRows" Type="Int32" DefaultValue="10000" />
                <asp:ControlParameter Name="searchType" ControlID="HdnSearchType" PropertyName="Value" Type="Int32" DefaultValue="0" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <p><pec:ExtendedButton ID="EBtnAddStocks" runat="server" Text="生成补货单" OnClick="EBtnAddStocks_Click" />
            <pe:OneClickButton ID="BtnExportExcel" runat="server" Text="导出Excel" OnClick="BtnExportExcel_Click" />
            <asp:Button ID="BtnPrint" runat="server" Text="打印补货单" OnClick="BtnPrint_Click" /></p>
    </form>
</body>
</html>
