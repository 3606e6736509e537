<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.TrademarkManage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>品牌管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <pe:ExtendedGridView ID="EgvTrademark" runat="server" DataSourceID="OdsTrademark" DataKeyNames="TrademarkId" AutoGenerateColumns="false"
            AutoGenerateCheckBoxColumn="true" AllowPaging="true" PageSize="20" EmptyDataText="没有品牌！" OnRowCommand="EgvTrademark_RowCommand" OnRowDataBound="EgvTrademark_RowDataBound">
            <Columns>
                <asp:BoundField DataField="TrademarkId" HeaderText="ID" />
                <asp:BoundField DataField="TrademarkName" HeaderText="品牌名称" />
                <asp:CheckBoxField DataField="Passed" HeaderText="已审核" />
                <asp:TemplateField HeaderText="属性"><ItemTemplate><asp:Label ID="LblTrademarkAttribute" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <a href='<%# "TrademarkModify.aspx?TrademarkId=" + Eval("TrademarkId") %>'>修改</a>
                        <asp:LinkButton ID="LbtnDelete" runat="server" CommandName="Del" CommandArgument='<%# Eval("TrademarkId") %>' OnClientClick="return confirm('确定要删除此品牌吗？');">删除</asp:LinkButton>
                        <asp:LinkButton ID="LbtnPassed" runat="server" CommandName='<%# (bool)Eval("Passed") ? "CancelPassed" : "Passed" %>' CommandArgument='<%# Eval("TrademarkId") %>'><%# (bool)Eval("Passed") ? "取消审核" : "审核" %></asp:LinkButton>
                        <asp:LinkButton ID="LbtnOnTop" runat="server" CommandName='<%# (bool)Eval("OnTop") ? "CancelOnTop" : "OnTop" %>' CommandArgument='<%# Eval("TrademarkId") %>'><%# (bool)Eval("OnTop") ? "取消固顶" : "固顶" %></asp:LinkButton>
                        <asp:LinkButton ID="LbtnElite" runat="server" CommandName='<%# (bool)Eval("IsElite") ? "CancelElite" : "Elite" %>' CommandArgument='<%# Eval("TrademarkId") %>'><%# (bool)Eval("IsElite") ? "取消推荐" : "推荐" %></asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsTrademark" runat="server" TypeName="DradeZo.SiteFactory.Bll.Shop.Trademark" SelectMethod="GetList"
            SelectCountMethod="GetTotalOfTrademark" EnablePaging="true" StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
            <SelectParameters>
                <asp:QueryStringParameter Name="field" QueryStringField="Field" DefaultValue="TrademarkName" Type="String" />
                <asp:QueryStringParameter Name="keyword" QueryStringField="Keyword" DefaultValue="" Type="String" />
                <asp:QueryStringParameter Name="trademarkType" QueryStringField="TrademarkType" DefaultValue="" Type="String" />
                <asp:Parameter Name="onlyPassed" DefaultValue="false" Type="Boolean" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <p><pec:ExtendedButton ID="BtnDelete" runat="server" Text="删除选中的品牌" OnClick="BtnDelete_Click" OnClientClick="return confirm('确定要删除选中的品牌吗？');" />
            <a href="TrademarkAdd.aspx">添加品牌</a></p>
    </form>
</body>
</html>
