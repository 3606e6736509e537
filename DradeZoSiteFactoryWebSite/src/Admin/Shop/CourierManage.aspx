<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.CourierManage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>快递公司管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <pe:ExtendedGridView ID="extendgrdCourier" runat="server" DataKeyNames="CourierId" AutoGenerateColumns="false" EmptyDataText="没有快递公司！"
            OnRowCommand="extendgrdCourier_RowCommand" OnRowDataBound="extendgrdCourier_RowDataBound">
            <Columns>
                <asp:BoundField DataField="CourierId" HeaderText="ID" />
                <asp:BoundField DataField="ShortName" HeaderText="简称" />
                <asp:BoundField DataField="FullName" HeaderText="全称" />
                <asp:BoundField DataField="Telephone" HeaderText="电话" />
                <asp:BoundField DataField="Contacter" HeaderText="联系人" />
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <a href='<%# "Couriers.aspx?Action=Modify&CourierId=" + Eval("CourierId") %>'>修改</a>
                        <asp:LinkButton ID="LbtnDelete" runat="server" CommandName="Delete" CommandArgument='<%# Eval("CourierId") %>'>删除</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <p><a href="Couriers.aspx?Action=Add">添加快递公司</a></p>
    </form>
</body>
</html>
