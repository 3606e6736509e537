<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.StockManage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>库存管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:UpdatePanel ID="UpdatePanel2" runat="server">
            <ContentTemplate>
                <pe:ExtendedGridView ID="EgvStock" runat="server" DataSourceID="ObsStock" DataKeyNames="StockId" AutoGenerateColumns="false" AutoGenerateCheckBoxColumn="true"
                    AllowPaging="true" EmptyDataText="没有出入库单！" OnRowCommand="EgvStock_RowCommand" OnRowDeleting="EgvStock_RowDeleting">
                    <Columns>
                        <asp:BoundField DataField="StockNum" HeaderText="单据编号" />
                        <asp:BoundField DataField="InputTime" HeaderText="录入时间" DataFormatString="{0:yyyy-MM-dd HH:mm:ss}" />
                        <asp:BoundField DataField="Inputer" HeaderText="录入者" />
                        <asp:TemplateField HeaderText="单据类型"><ItemTemplate><%# Eval("StockType").ToString() == "Shipment" ? "出库单" : "入库单" %></ItemTemplate></asp:TemplateField>
                        <asp:BoundField DataField="Remark" HeaderText="备注" />
                        <asp:TemplateField HeaderText="操作">
                            <ItemTemplate>
                                <asp:LinkButton ID="LbtnView" runat="server" CommandName="View" CommandArgument='<%# Eval("StockId") + "|" + Eval("StockType") + "|" + Eval("StockNum") %>'>明细</asp:LinkButton>
                                <a href='<%# "Stock.aspx?Action=Modify&ID=" + Eval("StockId") %>'>修改</a>
                            </ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                </pe:ExtendedGridView>
                <asp:ObjectDataSource ID="ObsStock" runat="server" TypeName="DradeZo.SiteFactory.Bll.Shop.StockManage" SelectMethod="GetList"
                    SelectCountMethod="GetTotalOfStock" EnablePaging="true" StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
                    <SelectParameters>
                        <asp:QueryStringParameter Name="searchType" QueryStringField="SearchType" DefaultValue="0" Type="Int32" />
                        <asp:QueryStringParameter Name="keyword" QueryStringField="Keyword" DefaultValue="" Type="String" />
                    </SelectParameters>
                </asp:ObjectDataSource>
                <p><asp:Button ID="BtnDelete" runat="server" Text="删除选中的单据" OnClick="BtnDelete_Click" OnClientClick="return confirm('确定要删除选中的单据吗？');" />
                    <asp:Button ID="BtnExportExcel" runat="server" Text="导出到 Excel" OnClick="BtnExportExcel_Click" /></p>
            </ContentTemplate>
            <Triggers><asp:PostBackTrigger ControlID="BtnExportExcel" /></Triggers>
        </asp:UpdatePanel>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <asp:Panel ID="PnlStockItem" runat="server" Visible="false">
                    <h3><asp:Label ID="LblTitle" runat="server" /></h3>
                    <pe:ExtendedGridView ID="EgvStockItem" runat="server" AutoGenerateColumns="false" ShowFooter="true" OnRowDataBound="EgvStockItem_RowDataBound" OnDataBound="EgvStockItem_DataBound">
                        <Columns>
                            <asp:TemplateField HeaderText="商品名称"><ItemTemplate><asp:Label ID="LblProductName" runat="server" /></ItemTemplate></asp:TemplateField>
                            <asp:BoundField DataField="ProductNum" HeaderText="商品编号" />
                            <asp:BoundField DataField="Unit" HeaderText="单位" />
                            <asp:BoundField DataField="Amount" HeaderText="数量" />
                            <asp:BoundField DataField="Price" HeaderText="价格" DataFormatString="{0:0.00}" />
                            <asp:TemplateField HeaderText="金额"><ItemTemplate><asp:Label ID="LblMoney" runat="server" /></ItemTemplate></asp:TemplateField>
                        </Columns>
                    </pe:ExtendedGridView>
                </asp:Panel>
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
