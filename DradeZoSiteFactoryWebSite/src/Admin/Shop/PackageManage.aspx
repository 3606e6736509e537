<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.PackageManage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>包装管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <pe:ExtendedGridView ID="EgvPackage" runat="server" DataSourceID="OdsPackage" DataKeyNames="PackageId" AutoGenerateColumns="false" EmptyDataText="没有包装！">
            <Columns>
                <asp:BoundField DataField="PackageId" HeaderText="ID" />
                <asp:BoundField DataField="PackageName" HeaderText="包装名称" />
                <asp:BoundField DataField="PackageWeight" HeaderText="包装重量" />
                <asp:BoundField DataField="GoodsWeightMin" HeaderText="内含物重量下限" />
                <asp:BoundField DataField="GoodsWeightMax" HeaderText="内含物重量上限" />
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <a href='<%# "PackageUI.aspx?Action=Modify&PackageID=" + Eval("PackageId") %>'>修改</a>
                        <asp:LinkButton ID="LbtnDelete" runat="server" CommandName="Delete" OnClientClick="return confirm('确定要删除此包装吗？');">删除</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsPackage" runat="server" TypeName="DradeZo.SiteFactory.Bll.Shop.Package" SelectMethod="GetList" DeleteMethod="Delete">
            <DeleteParameters><asp:Parameter Name="packageId" Type="Int32" /></DeleteParameters>
        </asp:ObjectDataSource>
        <p><a href="PackageUI.aspx?Action=Add">添加包装</a></p>
    </form>
</body>
</html>
