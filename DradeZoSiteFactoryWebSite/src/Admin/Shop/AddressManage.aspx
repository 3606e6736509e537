<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.AddressManage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>收货地址管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <pe:ExtendedGridView ID="EgvAddress" runat="server" DataSourceID="OdsAddress" DataKeyNames="AddressId" AutoGenerateColumns="false"
            AutoGenerateCheckBoxColumn="true" EmptyDataText="没有收货地址！" OnRowCommand="EgvAddress_RowCommand" OnRowDataBound="EgvAddress_RowDataBound">
            <Columns>
                <asp:BoundField DataField="UserName" HeaderText="会员名" />
                <asp:BoundField DataField="ConsigneeName" HeaderText="收货人" />
                <asp:TemplateField HeaderText="地区"><ItemTemplate><asp:Label ID="LblArea" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="地址"><ItemTemplate><asp:Label ID="LblAddress" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="ZipCode" HeaderText="邮政编码" />
                <asp:BoundField DataField="HomePhone" HeaderText="电话" />
                <asp:BoundField DataField="Mobile" HeaderText="手机" />
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <asp:LinkButton ID="LbtnModify" runat="server" CommandName="Modify" CommandArgument='<%# Eval("AddressId") %>'>修改</asp:LinkButton>
                        <asp:LinkButton ID="LbtnDelete" runat="server" CommandName="Del" CommandArgument='<%# Eval("AddressId") %>' OnClientClick="return confirm('确定要删除此地址吗？');">删除</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsAddress" runat="server" TypeName="DradeZo.SiteFactory.Bll.Crm.Address" SelectMethod="GetAddressListByUserName">
            <SelectParameters>
                <asp:QueryStringParameter Name="userName" QueryStringField="UserName" DefaultValue="" Type="String" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <p><pec:ExtendedButton ID="BtnDelete" runat="server" Text="删除选中的地址" OnClick="BtnDelete_Click" OnClientClick="return confirm('确定要删除选中的地址吗？');" /></p>
    </form>
</body>
</html>
