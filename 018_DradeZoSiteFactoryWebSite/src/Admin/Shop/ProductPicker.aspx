<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.ProductPicker" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>选择商品</title>
    <script type="text/javascript">
        function ReturnProducts() {
            var boxes = document.getElementsByName('PickedProduct'), picked = [];
            for (var i = 0; i < boxes.length; i++) { if (boxes[i].checked) { picked.push(boxes[i].value); } }
            var target = window.parent || window;
            target['<%= m_ReturnJsFunction %>'](picked.join('$'));
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><th></th><th>商品名称</th><th>零售价</th><th>库存</th></tr>
            <asp:Repeater ID="RptProduct" runat="server" DataSourceID="OdsProduct"><ItemTemplate>
                <tr><td><input type="checkbox" name="PickedProduct" value='<%# Eval("ProductId") + "," + HttpUtility.HtmlAttributeEncode(Eval("ProductName").ToString().Replace(",", "").Replace("$", "")) + "," %>' /></td>
                    <td><%# HttpUtility.HtmlEncode(Eval("ProductName")) %></td><td><%# Eval("PriceInfo.Price", "{0:N2}") %></td><td><%# Eval("Stocks") %></td></tr>
            </ItemTemplate></asp:Repeater>
        </table>
        <asp:ObjectDataSource ID="OdsProduct" runat="server" TypeName="DradeZo.SiteFactory.Bll.Shop.Product" SelectMethod="GetProductsList">
            <SelectParameters>
                <asp:Parameter Name="startRowIndexId" DefaultValue="0" Type="Int32" />
                <asp:Parameter Name="maxNumberRows" DefaultValue="0" Type="Int32" />
                <asp:Parameter Name="searchType" DefaultValue="" Type="String" />
                <asp:Parameter Name="keyword" DefaultValue="" Type="String" />
                <asp:Parameter Name="nodeId" DefaultValue="0" Type="Int32" />
                <asp:Parameter Name="modelId" DefaultValue="0" Type="Int32" />
                <asp:Parameter Name="listType" DefaultValue="0" Type="Int32" />
                <asp:Parameter Name="status" DefaultValue="100" Type="Int32" />
                <asp:Parameter Name="productType" DefaultValue="0" Type="Int32" />
                <asp:Parameter Name="productStatus" DefaultValue="0" Type="Int32" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <p><input type="button" value="添加选中的商品" onclick="ReturnProducts()" /></p>
    </form>
</body>
</html>
