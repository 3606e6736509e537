<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.AddressList" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>收货地址</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedGridView ID="EgvAddress" runat="server" AutoGenerateColumns="false" EmptyDataText="没有收货地址！" OnRowDataBound="EgvAddress_RowDataBound">
            <Columns>
                <asp:BoundField HeaderText="国家/地区" />
                <asp:BoundField HeaderText="省/市" />
                <asp:BoundField HeaderText="市/县/区" />
                <asp:BoundField HeaderText="区" />
                <asp:BoundField HeaderText="邮政编码" />
                <asp:BoundField DataField="Address" HeaderText="地址" />
            </Columns>
        </pe:ExtendedGridView>
    </form>
</body>
</html>
