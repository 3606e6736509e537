<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.ProductModelManage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>商品模型管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <pe:ExtendedGridView ID="EgvModel" runat="server" DataSourceID="OdsModel" DataKeyNames="ModelId" AutoGenerateColumns="false"
            EmptyDataText="还没有商品模型" OnRowCommand="EgvModel_RowCommand">
            <Columns>
                <asp:BoundField HeaderText="ID" DataField="ModelId" />
                <asp:BoundField HeaderText="模型名称" DataField="ModelName" />
                <asp:BoundField HeaderText="数据表" DataField="TableName" />
                <asp:BoundField HeaderText="项目名称" DataField="ItemName" />
                <asp:TemplateField HeaderText="状态">
                    <ItemTemplate><%# (bool)Eval("Disabled") ? "停用" : "启用" %>
                        <asp:LinkButton ID="LbtnDisabled" runat="server" Text="停用" CommandName="Disabled" CommandArgument='<%# Eval("ModelId") %>' Visible='<%# !(bool)Eval("Disabled") %>' />
                        <asp:LinkButton ID="LbtnEnabled" runat="server" Text="启用" CommandName="Enabled" CommandArgument='<%# Eval("ModelId") %>' Visible='<%# (bool)Eval("Disabled") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="收费">
                    <ItemTemplate><%# (bool)Eval("EnableCharge") ? "已启用" : "已禁用" %>
                        <asp:LinkButton ID="LbtnEnableCharge" runat="server" Text="禁用" CommandName="EnableCharge" CommandArgument='<%# Eval("ModelId") %>' Visible='<%# (bool)Eval("EnableCharge") %>' />
                        <asp:LinkButton ID="LbtnDisabledCharge" runat="server" Text="启用" CommandName="DisabledCharge" CommandArgument='<%# Eval("ModelId") %>' Visible='<%# !(bool)Eval("EnableCharge") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="签收">
                    <ItemTemplate><%# (bool)Eval("EnableSignIn") ? "已启用" : "已禁用" %>
                        <asp:LinkButton ID="LbtnEnabledSignin" runat="server" Text="禁用" CommandName="EnabledSignin" CommandArgument='<%# Eval("ModelId") %>' Visible='<%# (bool)Eval("EnableSignIn") %>' />
                        <asp:LinkButton ID="LbtnDisabledSignin" runat="server" Text="启用" CommandName="DisabledSignin" CommandArgument='<%# Eval("ModelId") %>' Visible='<%# !(bool)Eval("EnableSignIn") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <a href='ProductModel.aspx?Action=Modify&amp;ModelID=<%# Eval("ModelId") %>'>修改</a>
                        <a href='ProductModelManage.aspx?Action=Delete&amp;ModelID=<%# Eval("ModelId") %>' onclick="return confirm('确定要删除此模型吗？');">删除</a>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsModel" runat="server" TypeName="DradeZo.SiteFactory.Bll.CommonModel.ModelManager" SelectMethod="GetShopModelList">
            <SelectParameters>
                <asp:Parameter Name="showType" Type="Int32" DefaultValue="9" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <p><a href="ProductModel.aspx?Action=Add">添加商品模型</a></p>
    </form>
</body>
</html>
