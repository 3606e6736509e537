<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.User.Shop.ProductManage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>商品管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <table><tr id="Tab" runat="server"><td><asp:Localize ID="Localize2" runat="server" Text="当前栏目：" /><asp:Label ID="LblNavigation" runat="server" /></td>
            <td><asp:Localize ID="Localize1" runat="server" Text="我录入的商品" /><asp:Literal ID="Literal1" runat="server" /><asp:Literal ID="Literal2" runat="server" /></td></tr></table>
        <asp:HiddenField ID="HdnTabId" runat="server" />
        <pe:ExtendedGridView ID="GdvProductList" runat="server" DataSourceID="OdsProductList" DataKeyNames="GeneralId" AutoGenerateColumns="false"
            AutoGenerateCheckBoxColumn="true" AllowPaging="true" PageSize="20" EmptyDataText="没有商品！" OnRowDataBound="GdvProductList_RowDataBound" OnDataBound="GdvProductList_DataBound"
            OnRowCommand="GdvProductList_RowCommand">
            <Columns>
                <asp:BoundField DataField="GeneralId" HeaderText="ID" />
                <asp:TemplateField HeaderText="商品名称">
                    <ItemTemplate><pec:LinkImage ID="LinkImageModel" runat="server" /><pec:ExtendedHyperLink ID="LnkNodeName" runat="server" /><asp:HyperLink ID="LnkProductName" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="类型"><ItemTemplate><asp:Label ID="LblProductType" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="零售价"><ItemTemplate><asp:Label ID="LblProductPrice" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="属性"><ItemTemplate><asp:Label ID="LblProductAttribute" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <asp:HyperLink ID="ProductModify" runat="server" Text="修改" />
                        <asp:LinkButton ID="LtnDelete" runat="server" Text="删除" CommandName="DeleteProduct" CommandArgument='<%# Eval("GeneralId") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:HiddenField ID="HdnType" runat="server" />
        <asp:ObjectDataSource ID="OdsProductList" runat="server" TypeName="DradeZo.SiteFactory.Bll.Shop.Product" SelectMethod="GetProductsListByUserName"
            SelectCountMethod="GetTotalOfProductsByUserName" EnablePaging="true" StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
            <SelectParameters>
                <asp:Parameter Name="userName" Type="String" />
                <asp:QueryStringParameter Name="nodeId" QueryStringField="NodeID" DefaultValue="0" Type="Int32" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <p><pec:ExtendedButton ID="BtnDelete" runat="server" Text="删除" CommandName="BtnDelete" OnClick="ExecuteCommand" OnClientClick="return confirm('确定要删除吗？');" /></p>
    </form>
</body>
</html>
