<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Accessories.KeyWordList" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>关键字列表</title>
    <script type="text/javascript">
        // 选中的关键字作为对话框的返回值
        function add(keyword) {
            window.returnValue = keyword;
            window.close();
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <p>
            <asp:TextBox ID="TxtKeyWord" runat="server" />
            <asp:Button ID="BtnSearch" runat="server" Text="查找" />
        </p>
        <asp:Repeater ID="RepKeyWords" runat="server" OnItemDataBound="RepKeyWords_ItemDataBound">
            <ItemTemplate><pec:ExtendedLiteral ID="LitKeyword" runat="server" /> </ItemTemplate>
        </asp:Repeater>
        <p><span onclick="add('<%= allKeyword %>')" style="cursor: pointer;">全部选择</span></p>
        <pe:AspNetPager ID="Pager" runat="server" OnPageChanged="Pager_PageChanged" />
    </form>
</body>
</html>
