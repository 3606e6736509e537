<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.ProductManage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>商品管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManageContent" runat="server" />
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <ul>
            <li <pec:ExtendedLiteral ID="LitAll" runat="server" />><asp:LinkButton ID="LinkAll" runat="server" CommandArgument="0" OnClick="ShowBookmarks">所有商品</asp:LinkButton></li>
            <li <pec:ExtendedLiteral ID="LitUpToSnuff" runat="server" />><asp:LinkButton ID="LinkUpToSnuff" runat="server" CommandArgument="23" OnClick="ShowBookmarks">库存报警</asp:LinkButton></li>
            <li <pec:ExtendedLiteral ID="LitSpecialPrice" runat="server" />><asp:LinkButton ID="LinkSpecialPrice" runat="server" CommandArgument="24" OnClick="ShowBookmarks">特价</asp:LinkButton></li>
            <li <pec:ExtendedLiteral ID="LitHotSale" runat="server" />><asp:LinkButton ID="LinkHotSale" runat="server" CommandArgument="25" OnClick="ShowBookmarks">热卖</asp:LinkButton></li>
            <li <pec:ExtendedLiteral ID="LitNew" runat="server" />><asp:LinkButton ID="LinkNew" runat="server" CommandArgument="26" OnClick="ShowBookmarks">新品</asp:LinkButton></li>
            <li <pec:ExtendedLiteral ID="LitBest" runat="server" />><asp:LinkButton ID="LinkBest" runat="server" CommandArgument="27" OnClick="ShowBookmarks">精品</asp:LinkButton></li>
            <li <pec:ExtendedLiteral ID="LitSalesPromotion" runat="server" />><asp:LinkButton ID="LinkSalesPromotion" runat="server" CommandArgument="28" OnClick="ShowBookmarks">促销</asp:LinkButton></li>
            <li <pec:ExtendedLiteral ID="LitWholesale" runat="server" />><asp:LinkButton ID="LinkWholesale" runat="server" CommandArgument="32" OnClick="ShowBookmarks">批发</asp:LinkButton></li>
        </ul>
        <p>模型：<asp:DropDownList ID="DrModelQuery" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DrModelQuery_Changed"><asp:ListItem Value="0">所有模型</asp:ListItem></asp:DropDownList>
            更新时间：<asp:DropDownList ID="DropRescentQuery" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropSelectedIndex_Changed">
                <asp:ListItem Value="">不限</asp:ListItem><asp:ListItem Value="1">今天</asp:ListItem><asp:ListItem Value="7">最近一周</asp:ListItem><asp:ListItem Value="30">最近一月</asp:ListItem>
            </asp:DropDownList>
            销售状态：<asp:DropDownList ID="dropSaleState" runat="server" AutoPostBack="true" OnSelectedIndexChanged="dropSaleState_SelectedIndexChanged">
                <asp:ListItem Value="0">不限</asp:ListItem><asp:ListItem Value="1">销售中</asp:ListItem><asp:ListItem Value="2">已停售</asp:ListItem>
            </asp:DropDownList></p>
        <pe:ExtendedGridView ID="GdvProductList" runat="server" DataSourceID="OdsProductList" DataKeyNames="GeneralId,ProductId,TableName,ProductName" AutoGenerateColumns="false"
            AutoGenerateCheckBoxColumn="true" AllowPaging="true" PageSize="20" EmptyDataText="没有商品！" OnRowDataBound="GdvProductList_RowDataBound" OnDataBound="GdvProductList_DataBound"
            OnRowCommand="GdvProductList_RowCommand">
            <Columns>
                <asp:BoundField DataField="GeneralId" HeaderText="ID" />
                <asp:TemplateField HeaderText="图片"><ItemTemplate><pec:ExtendedImage ID="extendedImage" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="商品名称">
                    <ItemTemplate><pec:LinkImage ID="LinkImageModel" runat="server" /><pec:ExtendedHyperLink ID="LnkNodeName" runat="server" /><asp:HyperLink ID="LnkProductName" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="ProductNum" HeaderText="编号" />
                <asp:TemplateField HeaderText="类型"><ItemTemplate><asp:Label ID="LblProductType" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:BoundField HeaderText="零售价" />
                <asp:BoundField DataField="Stocks" HeaderText="库存" />
                <asp:TemplateField HeaderText="属性"><ItemTemplate><asp:Label ID="LblProductAttribute" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <pec:LinkMenuItem ID="ProductModify" runat="server" Text="修改" />
                        <pec:ButtonMenuItem ID="ProductDelete" runat="server" Text="删除" CommandName="DeleteProduct" />
                        <pec:ButtonMenuItem ID="BMSale" runat="server" CommandArgument='<%# Eval("GeneralId") %>' OnCommand="ExecuteSingleCommand" />
                        <pec:ButtonMenuItem ID="BMSetHot" runat="server" CommandArgument='<%# Eval("GeneralId") %>' OnCommand="ExecuteSingleCommand" />
                        <pec:ButtonMenuItem ID="BMSetTop" runat="server" CommandArgument='<%# Eval("GeneralId") %>' OnCommand="ExecuteSingleCommand" />
                        <pec:ButtonMenuItem ID="BMSetNew" runat="server" CommandArgument='<%# Eval("GeneralId") %>' OnCommand="ExecuteSingleCommand" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:HiddenField ID="HdnListType" runat="server" />
        <asp:HiddenField ID="HdnStatus" runat="server" />
        <asp:HiddenField ID="HdnSearch" runat="server" />
        <asp:HiddenField ID="HdnKeyword" runat="server" />
        <asp:HiddenField ID="HdnProductType" runat="server" />
        <asp:HiddenField ID="HdnProductStatus" runat="server" />
        <asp:HiddenField ID="HdnModelID" runat="server" />
        <asp:ObjectDataSource ID="OdsProductList" runat="server" TypeName="DradeZo.SiteFactory.Bll.Shop.Product" SelectMethod="GetProductsList"
            SelectCountMethod="GetTotalOfProducts" EnablePaging="true" StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
            <SelectParameters>
                <asp:ControlParameter Name="searchType" ControlID="HdnSearch" PropertyName="Value" Type="String" />
                <asp:ControlParameter Name="keyword" ControlID="HdnKeyword" PropertyName="Value" Type="String" />
                <asp:QueryStringParameter Name="nodeId" QueryStringField="NodeID" DefaultValue="0" Type="Int32" />
                <asp:ControlParameter Name="modelId" ControlID="HdnModelID" PropertyName="Value" DefaultValue="0" Type="Int32" />
                <asp:ControlParameter Name="listType" ControlID="HdnListType" PropertyName="Value" DefaultValue="0" Type="Int32" />
                <asp:ControlParameter Name="status" ControlID="HdnStatus" PropertyName="Value" DefaultValue="100" Type="Int32" />
                <asp:ControlParameter Name="productType" ControlID="HdnProductType" PropertyName="Value" DefaultValue="0" Type="Int32" />
                <asp:ControlParameter Name="productStatus" ControlID="HdnProductStatus" PropertyName="Value" DefaultValue="0" Type="Int32" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <p>
            <asp:Button ID="BtnDelete" runat="server" Text="删除" CommandName="BtnDelete" OnClick="ExecuteCommand" OnClientClick="return confirm('确定要把选中的商品放入回收站吗？');" />
            <asp:Button ID="BtnBatchMove" runat="server" Text="批量移动" CommandName="BtnBatchMove" OnClick="ExecuteCommand" />
            <asp:Button ID="BtnBatchSet" runat="server" Text="批量设置" CommandName="BtnBatchSet" OnClick="ExecuteCommand" />
            <asp:Button ID="BtnAddToSpecial" runat="server" Text="添加到专题" CommandName="BtnAddToSpecial" OnClick="ExecuteCommand" />
            <asp:Button ID="BtnAddToNode" runat="server" Text="添加到栏目" CommandName="BtnAddToNode" OnClick="ExecuteCommand" />
            <asp:Button ID="BtnStartSale" runat="server" Text="开始销售" CommandName="BtnStartSale" OnClick="ExecuteCommand" />
            <asp:Button ID="BtnStopSale" runat="server" Text="停止销售" CommandName="BtnStopSale" OnClick="ExecuteCommand" />
            <asp:Button ID="BtnSetHot" runat="server" Text="设为热卖" CommandName="BtnSetHot" OnClick="ExecuteCommand" />
            <asp:Button ID="BtnStopHot" runat="server" Text="取消热卖" CommandName="BtnStopHot" OnClick="ExecuteCommand" />
            <asp:Button ID="BtnSetBest" runat="server" Text="设为精品" CommandName="BtnSetBest" OnClick="ExecuteCommand" />
            <asp:Button ID="BtnStopBest" runat="server" Text="取消精品" CommandName="BtnStopBest" OnClick="ExecuteCommand" />
            <asp:Button ID="BtnSetNew" runat="server" Text="设为新品" CommandName="BtnSetNew" OnClick="ExecuteCommand" />
            <asp:Button ID="BtnStopNew" runat="server" Text="取消新品" CommandName="BtnStopNew" OnClick="ExecuteCommand" />
        </p>
        <p>
            <pe:OneClickButton ID="BtnExportExcel" runat="server" Text="导出Excel" OnClick="BtnExportExcel_Click" />
            <pe:OneClickButton ID="BtnExportCSV" runat="server" Text="导出CSV" OnClick="BtnExportCSV_Click" />
            <pe:OneClickButton ID="BtnExportTaobao" runat="server" Text="导出淘宝数据" OnClick="BtnExportTaobao_Click" />
            <pe:OneClickButton ID="BtnExportPaipai" runat="server" Text="导出拍拍数据" OnClick="BtnExportPaipai_Click" />
            <pe:OneClickButton ID="BtnExportYoua" runat="server" Text="导出有啊数据" OnClick="BtnExportYoua_Click" />
        </p>
        <p>
            <asp:DropDownList ID="DropSearchField" runat="server">
                <asp:ListItem Value="ProductName">商品名称</asp:ListItem><asp:ListItem Value="ProductNum">商品编号</asp:ListItem><asp:ListItem Value="BarCode">条形码</asp:ListItem>
                <asp:ListItem Value="ProducerName">厂商</asp:ListItem><asp:ListItem Value="TrademarkName">品牌</asp:ListItem><asp:ListItem Value="Keyword">关键字</asp:ListItem>
            </asp:DropDownList>
            <asp:TextBox ID="TxtKeyword" runat="server" />
            <asp:Button ID="BtnSearch" runat="server" Text="搜索" OnClick="BtnSearch_Click" />
            <a href="Product.aspx?Action=Add">添加商品</a> <a href="ProductRecycle.aspx">商品回收站</a>
        </p>
    </form>
</body>
</html>
