<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.ShoppingCartManage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>购物车管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <div>清理购物车记录：
            <a href="ShoppingCartManage.aspx?Action=Clear&amp;DatePartType=0">1天前</a>
            <a href="ShoppingCartManage.aspx?Action=Clear&amp;DatePartType=1">1个星期前</a>
            <a href="ShoppingCartManage.aspx?Action=Clear&amp;DatePartType=2">1个月前</a>
            <a href="ShoppingCartManage.aspx?Action=Clear&amp;DatePartType=3">3个月前</a>
        </div>
        <pe:ExtendedGridView ID="GdvShoppingCart" runat="server" DataSourceID="OdsShoppingCart" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
            EmptyDataText="没有购物车记录！" OnRowDataBound="GdvShoppingCart_RowDataBound" OnRowCommand="GdvShoppingCart_RowCommand">
            <Columns>
                <asp:HyperLinkField HeaderText="购物车ID" DataTextField="CartId" DataNavigateUrlFields="CartId,UserName,UpdateTime" DataNavigateUrlFormatString="ShoppingCartDetail.aspx?CartID={0}&amp;UserName={1}&amp;UpdateTime={2}" />
                <asp:BoundField DataField="UserName" HeaderText="会员" />
                <asp:BoundField DataField="UpdateTime" HeaderText="更新时间" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                <asp:TemplateField HeaderText="通知">
                    <ItemTemplate>
                        <asp:Literal ID="LtrInformResult" runat="server" />
                        <asp:Button ID="BtnInform" runat="server" Text="通知" CommandName="Inform" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="OdsShoppingCart" runat="server" TypeName="DradeZo.SiteFactory.Bll.Shop.ShoppingCart" SelectMethod="GetList">
            <SelectParameters>
                <asp:Parameter Name="startRowIndex" DefaultValue="0" Type="Int32" />
                <asp:Parameter Name="maximumRows" DefaultValue="0" Type="Int32" />
                <asp:QueryStringParameter Name="searchType" QueryStringField="SearchType" DefaultValue="0" Type="Int32" />
                <asp:Parameter Name="keyword" DefaultValue="" Type="String" />
            </SelectParameters>
        </asp:ObjectDataSource>
    </form>
</body>
</html>
