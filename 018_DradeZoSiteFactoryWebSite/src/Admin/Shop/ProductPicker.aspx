<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.ProductPicker" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>选择商品</title>
    <script type="text/javascript">
        // Each chosen item is kept as "id,name,property,isPresent"; the list goes to the parent page's function, items joined by "$".
        function AddItem(text, value) { var list = document.getElementById('LstChosen'); list.options[list.options.length] = new Option(text, value); }
        // ProductList gives "name$$$id|property" (the property only where the product has one).
        function AddProduct(value) {
            var parts = value.split('$$$'), idProperty = parts[1].split('|');
            AddItem(parts[0], idProperty[0] + ',' + parts[0].replace(/[,$]/g, ' ') + ',' + (idProperty.length > 1 ? idProperty[1] : '') + ',0');
        }
        function AddPresent(text, value) { AddItem(text, value + ',' + text.replace(/[,$]/g, ' ') + ',,1'); }
        function RemoveItems() {
            var list = document.getElementById('LstChosen');
            for (var i = list.options.length - 1; i >= 0; i--) { if (list.options[i].selected) { list.remove(i); } }
        }
        function ReturnItems() {
            var list = document.getElementById('LstChosen'), items = [];
            for (var i = 0; i < list.options.length; i++) { items.push(list.options[i].value); }
            parent['<%= HttpUtility.JavaScriptStringEncode(m_ReturnJsFunction) %>'](items.join('$'));
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <p><% if (m_ShowType != 2) { %><a href="javascript:" onclick="window.open('ProductList.aspx?FunctionName=AddProduct', 'ProductList', 'width=700,height=500,scrollbars=yes');">选择商品</a> <% } %>
            <a href="javascript:" onclick="window.open('PresentList.aspx?ReturnFunction=AddPresent', 'PresentList', 'width=700,height=500,scrollbars=yes');">选择促销商品</a></p>
        <p><select id="LstChosen" multiple="multiple" size="10" style="width:300px"></select></p>
        <p><input type="button" value="移除选中的" onclick="RemoveItems();" /> <input type="button" value="确定" onclick="ReturnItems();" /></p>
    </form>
</body>
</html>
