<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.ProductView" %>
<%@ Register TagPrefix="uc" TagName="CommentManage" Src="~/Controls/CommentManage.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>查看商品</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="SmgeProperties" runat="server" />
        <p>所属栏目：<pec:ExtendedLabel ID="LblNodeNavigation" runat="server" /></p>
        <table>
            <tr><td>商品图片：</td><td><asp:Image ID="ImgProductThumb" runat="server" /></td></tr>
            <tr><td>其他栏目：</td><td><div id="DivNode" runat="server" /></td></tr>
            <tr><td>所属专题：</td><td><div id="DivSpecial" runat="server" /></td></tr>
            <tr><td>商品编号：</td><td><asp:Label ID="LblProductNum" runat="server" /></td></tr>
            <tr><td>条形码：</td><td><asp:Label ID="LblBarCode" runat="server" /></td></tr>
            <tr><td>商品名称：</td><td><asp:Label ID="LblProductName" runat="server" /></td></tr>
            <tr><td>关键字：</td><td><asp:Label ID="LblKeyword" runat="server" /></td></tr>
            <tr><td>单位：</td><td><asp:Label ID="LblUnit" runat="server" /></td></tr>
            <tr><td>商品性质：</td><td><asp:Label ID="LblProductCharacter" runat="server" /></td></tr>
            <tr><td>商品属性：</td><td><asp:Label ID="LblPropertySetting" runat="server" /></td></tr>
            <tr><td>商品类型：</td><td><asp:Label ID="LblProductType" runat="server" /></td></tr>
            <tr><td>库存数量：</td><td><asp:Label ID="LblStocks" runat="server" />（<asp:Label ID="LblStocksProject" runat="server" />）</td></tr>
            <tr><td>重量：</td><td><asp:Label ID="LblWeight" runat="server" /></td></tr>
            <tr><td>库存报警下限：</td><td><asp:Label ID="LblAlarmNum" runat="server" /></td></tr>
            <tr><td>购买次数：</td><td><asp:Label ID="LblBuyTimes" runat="server" /></td></tr>
            <tr><td>限购数量：</td><td><asp:Label ID="LblLimitNum" runat="server" /></td></tr>
            <tr><td>税率：</td><td><asp:Label ID="LblTaxRateType" runat="server" /> <asp:Label ID="LblTaxRate" runat="server" />%</td></tr>
            <tr><td>销售中：</td><td><asp:Label ID="LblEnableSale" runat="server" /></td></tr>
            <tr><td>缺货时允许购买：</td><td><asp:Label ID="LblEnableBuyWhenOutofstock" runat="server" /></td></tr>
            <tr><td>厂商：</td><td><asp:Label ID="LblProducerName" runat="server" /></td></tr>
            <tr><td>品牌：</td><td><asp:Label ID="LblTrademarkName" runat="server" /></td></tr>
            <tr><td>服务期限：</td><td><asp:Label ID="LblServiceTerm" runat="server" /> <asp:Label ID="LblServiceTermUnit" runat="server" /></td></tr>
            <tr><td>赠送<pec:ShowPointName ID="ShowPointName1" runat="server" />：</td><td><asp:Label ID="LblPresentPoint" runat="server" /></td></tr>
            <tr><td>返还现金：</td><td><asp:Label ID="LblPresentMoney" runat="server" /> 元</td></tr>
            <tr><td>赠送积分：</td><td><asp:Label ID="LblPresentExp" runat="server" /></td></tr>
            <tr><td>推荐级别：</td><td><asp:Label ID="LblEliteLevel" runat="server" /></td></tr>
            <tr><td>优先级：</td><td><asp:Label ID="LblPriority" runat="server" /></td></tr>
            <tr><td>点击数：</td><td><asp:Label ID="LblHits" runat="server" />（日 <asp:Label ID="LblDayHits" runat="server" />，周 <asp:Label ID="LblWeekHits" runat="server" />，
                月 <asp:Label ID="LblMonthHits" runat="server" />）</td></tr>
            <tr><td>更新时间：</td><td><asp:Label ID="LblUpdateTime" runat="server" /></td></tr>
            <tr><td>模板：</td><td><asp:Label ID="LblTemplate" runat="server" /></td></tr>
            <tr><td>推荐等级：</td><td><asp:Label ID="LblStars" runat="server" /></td></tr>
            <tr><td>最小购买数量：</td><td><asp:Label ID="LblMinimum" runat="server" /></td></tr>
            <asp:PlaceHolder ID="PlhDownloadUrl" runat="server"><tr><td>下载地址：</td><td><asp:Label ID="LblDownloadUrl" runat="server" /></td></tr></asp:PlaceHolder>
            <tr><td>备注：</td><td><asp:Label ID="LblRemark" runat="server" /></td></tr>
            <tr><td>促销方式：</td><td><pec:ExtendedLabel ID="LblSalePromotionType" runat="server" /></td></tr>
            <tr><td>商品简介：</td><td><asp:Label ID="LblProductIntro" runat="server" /></td></tr>
            <tr><td>商品介绍：</td><td><pec:ExtendedLabel ID="LblProductExplain" runat="server" /></td></tr>
            <asp:Repeater ID="RptProduct" runat="server" OnItemDataBound="RptProduct_ItemDataBound">
                <ItemTemplate><tr><td><%# Eval("FieldAlias") %>：</td><td><asp:Literal ID="LitProductText" runat="server" /></td></tr></ItemTemplate>
            </asp:Repeater>
            <tr><td>市场价：</td><td><asp:Label ID="LblPrice_Market" runat="server" /></td></tr>
            <tr><td>零售价：</td><td><asp:Label ID="LblPrice" runat="server" /></td></tr>
            <tr><td>会员价：</td><td><asp:Label ID="LblPrice_Member" runat="server" />
                <asp:Panel ID="PnlMember" runat="server" Visible="false"><asp:Repeater ID="RptGroupPrice" runat="server">
                    <ItemTemplate><asp:HiddenField ID="HdnGroupID" runat="server" Value='<%# Eval("GroupId") %>' /><%# Eval("GroupName") %>：<asp:Label ID="LblGroupPrice" runat="server" Text="未设置" /><br /></ItemTemplate>
                </asp:Repeater></asp:Panel></td></tr>
            <tr><td>代理价：</td><td><asp:Label ID="LblPrice_Agent" runat="server" />
                <asp:Panel ID="PnlAgent" runat="server" Visible="false"><asp:Repeater ID="RptAgentGroupPrice" runat="server">
                    <ItemTemplate><asp:HiddenField ID="HdnGroupID" runat="server" Value='<%# Eval("GroupId") %>' /><%# Eval("GroupName") %>：<asp:Label ID="LblAgentGroupPrice" runat="server" Text="未设置" /><br /></ItemTemplate>
                </asp:Repeater></asp:Panel></td></tr>
            <tr><td>批发：</td><td><asp:Label ID="LblWholesale" runat="server" />
                <asp:Panel ID="PnlWholesale" runat="server" Visible="false">
                    买 <asp:Label ID="LblNumberWholesale1" runat="server" /> 件 <asp:Label ID="LblPriceWholesale1" runat="server" /> 元；
                    买 <asp:Label ID="LblNumberWholesale2" runat="server" /> 件 <asp:Label ID="LblPriceWholesale2" runat="server" /> 元；
                    买 <asp:Label ID="LblNumberWholesale3" runat="server" /> 件 <asp:Label ID="LblPriceWholesale3" runat="server" /> 元</asp:Panel></td></tr>
            <tr><td>允许单独销售：</td><td><asp:Label ID="LblEnableSingleSell" runat="server" /></td></tr>
        </table>
        <pe:ExtendedGridView ID="EgvChildProducts" runat="server" AutoGenerateColumns="false" Visible="false" OnRowDataBound="EgdvChildProducts_RowDataBound" />
        <p>相关商品：</p>
        <asp:Repeater ID="RptCorrelativeItem" runat="server" OnItemDataBound="RptCorrelativeItem_ItemDataBound">
            <ItemTemplate><asp:HiddenField ID="GeneralId" runat="server" Value='<%# Eval("GeneralId") %>' /><asp:Label ID="LblTitle" runat="server" Text='<%# Eval("Title") %>' />
                排序：<asp:Label ID="LblOrderId" runat="server" /><br /></ItemTemplate>
        </asp:Repeater>
        <uc:CommentManage ID="CommentManage" runat="server" />
        <div>
            上一个：<asp:HyperLink ID="LnkGetPrevInfo" runat="server" />
            下一个：<asp:HyperLink ID="LnkGetNextInfo" runat="server" />
        </div>
        <div>
            <pec:ExtendedNodeButton ID="EBtnModify" runat="server" Text="修改" OnClick="EBtnModify_Click" />
            <pec:ExtendedNodeButton ID="EBtnDelete" runat="server" Text="删除" OnClick="EBtnDelete_Click" OnClientClick="return confirm('确定要删除此商品吗？');" />
            <pec:ExtendedNodeButton ID="BtnStartSale" runat="server" Text="开始销售" CommandName="BtnStartSale" OnClick="ExecuteCommand" />
            <pec:ExtendedNodeButton ID="BtnStopSale" runat="server" Text="停止销售" CommandName="BtnStopSale" OnClick="ExecuteCommand" />
            <pec:ExtendedNodeButton ID="BtnSetHot" runat="server" Text="设为热卖" CommandName="BtnSetHot" OnClick="ExecuteCommand" />
            <pec:ExtendedNodeButton ID="BtnStopHot" runat="server" Text="取消热卖" CommandName="BtnStopHot" OnClick="ExecuteCommand" />
            <pec:ExtendedNodeButton ID="BtnSetBest" runat="server" Text="设为精品" CommandName="BtnSetBest" OnClick="ExecuteCommand" />
            <pec:ExtendedNodeButton ID="BtnStopBest" runat="server" Text="取消精品" CommandName="BtnStopBest" OnClick="ExecuteCommand" />
            <pec:ExtendedNodeButton ID="BtnSetNew" runat="server" Text="设为新品" CommandName="BtnSetNew" OnClick="ExecuteCommand" />
            <pec:ExtendedNodeButton ID="BtnStopNew" runat="server" Text="取消新品" CommandName="BtnStopNew" OnClick="ExecuteCommand" />
            <pec:ExtendedNodeButton ID="EbtnBack" runat="server" Text="还原" OnClick="EbtnBack_Click" />
            <pec:ExtendedNodeButton ID="EBtnClear" runat="server" Text="彻底删除" OnClick="EBtnClear_Click" OnClientClick="return confirm('确定要彻底删除此商品吗？');" />
        </div>
    </form>
</body>
</html>
