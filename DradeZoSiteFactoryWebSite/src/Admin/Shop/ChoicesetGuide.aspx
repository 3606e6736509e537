<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.ChoicesetGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>商城选项设置</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Repeater ID="RptMenu" runat="server" OnItemDataBound="RptMenu_ItemDataBound">
            <ItemTemplate>
                <h4><asp:Label ID="LblTableName" runat="server" /></h4>
                <ul>
                    <asp:Repeater ID="RptChoicesetTitle" runat="server" OnItemDataBound="RptChoicesetTitle_ItemDataBound">
                        <ItemTemplate><li><asp:HyperLink ID="LnkTitle" runat="server" /></li></ItemTemplate>
                    </asp:Repeater>
                </ul>
            </ItemTemplate>
        </asp:Repeater>
    </form>
</body>
</html>
