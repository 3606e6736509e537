<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.ProductPicker" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>选择商品</title>
    <script type="text/javascript">
        // Each picked item is "id,name,property,isPresent"; the items go to the parent page's function joined by "$".
        function ReturnProducts() {
            var boxes = document.getElementsByName('PickedProduct'), picked = [];
            for (var i = 0; i < boxes.length; i++) { if (boxes[i].checked) { picked.push(boxes[i].value); } }
            var target = window.parent || window;
            target['<%= HttpUtility.JavaScriptStringEncode(m_ReturnJsFunction) %>'](picked.join('$'));
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><th></th><th>商品名称</th><th>零售价</th><th>库存</th></tr>
            <% if (m_ShowType != 2) { %>
            <asp:Repeater ID="RptProduct" runat="server" DataSourceID="OdsProduct"><ItemTemplate>
                <tr><td><input type="checkbox" name="PickedProduct" value='<%# Eval("ProductId") + "," + HttpUtility.HtmlAttributeEncode(Eval("ProductName").ToString().Replace(",", "").Replace("$", "")) + ",,0" %>' /></td>
                    <td><%# HttpUtility.HtmlEncode(Eval("ProductName")) %></td><td><%# Eval("PriceInfo.Price", "{0:N2}") %></td><td><%# Eval("Stocks") %></td></tr>
            </ItemTemplate></asp:Repeater>
            <% } if (m_ShowType != 0) { %>
            <asp:Repeater ID="RptPresent" runat="server" DataSourceID="OdsPresent"><ItemTemplate>
                <tr><td><input type="checkbox" name="PickedProduct" value='<%# Eval("PresentId") + "," + HttpUtility.HtmlAttributeEncode(Eval("PresentName").ToString().Replace(",", "").Replace("$", "")) + ",,1" %>' /></td>
                    <td><%# HttpUtility.HtmlEncode(Eval("PresentName")) %>（促销商品）</td><td><%# Eval("Price", "{0:N2}") %></td><td><%# Eval("Stocks") %></td></tr>
            </ItemTemplate></asp:Repeater>
            <% } %>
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
        <asp:ObjectDataSource ID="OdsPresent" runat="server" TypeName="DradeZo.SiteFactory.Bll.Shop.Present" SelectMethod="GetPresentList">
            <SelectParameters>
                <asp:Parameter Name="startRowIndexId" DefaultValue="0" Type="Int32" />
                <asp:Parameter Name="maxNumberRows" DefaultValue="0" Type="Int32" />
                <asp:Parameter Name="searchType" DefaultValue="0" Type="Int32" />
                <asp:Parameter Name="keyword" DefaultValue="" Type="String" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <p><input type="button" value="添加选中的商品" onclick="ReturnProducts()" /></p>
    </form>
</body>
</html>
