<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.ProductBatchSet" %>
<%@ Register TagPrefix="uc" TagName="ProductUnitPicker" Src="~/Controls/Shop/ProductUnitPicker.ascx" %>
<%@ Register TagPrefix="uc" TagName="KeywordType" Src="~/Controls/FieldControl/KeywordType.ascx" %>
<%@ Register TagPrefix="uc" TagName="TaxRateSetting" Src="~/Controls/TaxRateSetting.ascx" %>
<%@ Register TagPrefix="uc" TagName="Producer" Src="~/Controls/FieldControl/Producer.ascx" %>
<%@ Register TagPrefix="uc" TagName="Trademark" Src="~/Controls/FieldControl/Trademark.ascx" %>
<%@ Register TagPrefix="uc" TagName="DependentProduct" Src="~/Controls/Shop/DependentProduct.ascx" %>
<%@ Register TagPrefix="uc" TagName="SalePromotion" Src="~/Controls/Shop/SalePromotion.ascx" %>
<%@ Register TagPrefix="uc" TagName="ProductPic" Src="~/Controls/Shop/ProductPic.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>批量设置商品属性</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <table>
            <tr><td><asp:RadioButton ID="RadGeneralIdList" runat="server" GroupName="Range" Text="指定商品ID：" Checked="true" /></td>
                <td><asp:TextBox ID="TxtGeneralIdList" runat="server" Columns="50" />（以逗号分隔）</td></tr>
            <tr><td><asp:RadioButton ID="RadNode" runat="server" GroupName="Range" Text="指定栏目中的商品：" /></td>
                <td><asp:ListBox ID="LstNodes" runat="server" SelectionMode="Multiple" Rows="8" DataTextField="NodeName" DataValueField="NodeId" />
                    <pe:ExtendedCheckBoxList ID="ChblModelNameList" runat="server" RepeatDirection="Horizontal" /></td></tr>
        </table>
        <p>勾选要修改的项：</p>
        <table>
            <tr><td><asp:CheckBox ID="ChkBarCode" runat="server" Text="条形码" /></td><td><asp:TextBox ID="TxtBarCode" runat="server" /></td></tr>
            <tr><td><asp:CheckBox ID="ChkUnit" runat="server" Text="单位" /></td><td><uc:ProductUnitPicker ID="ProductUnitPick" runat="server" /></td></tr>
            <tr><td><asp:CheckBox ID="ChkKeyword" runat="server" Text="关键字" /></td><td><uc:KeywordType ID="Keyword" runat="server" /></td></tr>
            <tr><td><asp:CheckBox ID="ChkStocksProject" runat="server" Text="库存计算" /></td><td><asp:RadioButtonList ID="RadlStocksProject" runat="server" RepeatLayout="Flow">
                <asp:ListItem Value="0" Selected="True">实际库存</asp:ListItem><asp:ListItem Value="1">预订库存</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><td><asp:CheckBox ID="ChkAlarmNum" runat="server" Text="库存报警下限" /></td><td><asp:TextBox ID="TxtAlarmNum" runat="server" Columns="5" Text="0" /></td></tr>
            <tr><td><asp:CheckBox ID="ChkTaxRateTypeSetting" runat="server" Text="含税" /></td><td><uc:TaxRateSetting ID="TaxRateTypeSetting" runat="server" /></td></tr>
            <tr><td><asp:CheckBox ID="ChkTaxRate" runat="server" Text="税率" /></td><td><asp:TextBox ID="TxtTaxRate" runat="server" Columns="5" Text="0" />%</td></tr>
            <tr><td><asp:CheckBox ID="ChkWeight" runat="server" Text="重量" /></td><td><asp:TextBox ID="TxtWeight" runat="server" Columns="5" Text="0" /></td></tr>
            <tr><td><asp:CheckBox ID="ChkProductType" runat="server" Text="商品类型" /></td><td><asp:RadioButtonList ID="RadlProductType" runat="server" RepeatLayout="Flow">
                <asp:ListItem Value="0" Selected="True">正常</asp:ListItem><asp:ListItem Value="1">特价</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><td><asp:CheckBox ID="ChkSetIsNew" runat="server" Text="新品" /></td><td><asp:CheckBox ID="ChkIsNew" runat="server" Text="是" /></td></tr>
            <tr><td><asp:CheckBox ID="ChkSetIsHot" runat="server" Text="热卖" /></td><td><asp:CheckBox ID="ChkIsHot" runat="server" Text="是" /></td></tr>
            <tr><td><asp:CheckBox ID="ChkSetIsBest" runat="server" Text="精品" /></td><td><asp:CheckBox ID="ChkIsBest" runat="server" Text="是" /></td></tr>
            <tr><td><asp:CheckBox ID="ChkServiceTerm" runat="server" Text="服务期限" /></td><td><asp:TextBox ID="TxtServiceTerm" runat="server" Columns="5" Text="0" />
                <asp:DropDownList ID="DropServiceTermUnit" runat="server"><asp:ListItem Value="0">年</asp:ListItem><asp:ListItem Value="1">月</asp:ListItem><asp:ListItem Value="2">天</asp:ListItem></asp:DropDownList></td></tr>
            <tr><td><asp:CheckBox ID="ChkDownloadUrl" runat="server" Text="下载地址" /></td><td><asp:TextBox ID="TxtDownloadUrl" runat="server" Columns="50" />
                <pe:UrlValidator ID="VurlDownloadUrl" runat="server" ControlToValidate="TxtDownloadUrl" Display="Dynamic" ErrorMessage="下载地址不正确！" /></td></tr>
            <tr><td><asp:CheckBox ID="ChkDownloadUrlRemark" runat="server" Text="下载说明" /></td><td><asp:TextBox ID="TxtDownloadUrlRemark" runat="server" Columns="50" /></td></tr>
            <tr><td><asp:CheckBox ID="ChkProducer" runat="server" Text="厂商" /></td><td><uc:Producer ID="Producer" runat="server" /></td></tr>
            <tr><td><asp:CheckBox ID="ChkTrademark" runat="server" Text="品牌" /></td><td><uc:Trademark ID="Trademark" runat="server" /></td></tr>
            <tr><td><asp:CheckBox ID="ChkSetEnableSale" runat="server" Text="销售中" /></td><td><asp:CheckBox ID="ChkEnableSale" runat="server" Text="是" /></td></tr>
            <tr><td><asp:CheckBox ID="ChkSetEnableBuyWhenOutofstock" runat="server" Text="缺货时允许购买" /></td><td><asp:CheckBox ID="ChkEnableBuyWhenOutofstock" runat="server" Text="是" /></td></tr>
            <tr><td><asp:CheckBox ID="ChkLimitNum" runat="server" Text="限购数量" /></td><td><asp:UpdatePanel ID="UpnlLimitNum" runat="server"><ContentTemplate>
                <asp:TextBox ID="TxtLimitNum" runat="server" Columns="5" Text="0" AutoPostBack="true" OnTextChanged="TxtLimitNum_TextChanged" />（0 为不限）</ContentTemplate></asp:UpdatePanel></td></tr>
            <tr><td><asp:CheckBox ID="ChkStars" runat="server" Text="推荐等级" /></td><td><asp:DropDownList ID="DropStars" runat="server"><asp:ListItem>0</asp:ListItem><asp:ListItem>1</asp:ListItem>
                <asp:ListItem>2</asp:ListItem><asp:ListItem Selected="True">3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem></asp:DropDownList></td></tr>
            <tr><td><asp:CheckBox ID="ChkPrice_Market" runat="server" Text="市场价" /></td><td><asp:TextBox ID="TxtPrice_Market" runat="server" Text="0.00" />元
                <pe:PositiveNumValidator ID="VpnumPrice_Market" runat="server" ControlToValidate="TxtPrice_Market" Display="Dynamic" ErrorMessage="市场价格式不正确！" /></td></tr>
            <tr><td><asp:CheckBox ID="ChkPrice" runat="server" Text="零售价" /></td><td><asp:TextBox ID="TxtPrice" runat="server" Text="0.00" />元
                <pe:PositiveNumValidator ID="VpnumPrice" runat="server" ControlToValidate="TxtPrice" Display="Dynamic" ErrorMessage="零售价格式不正确！" /></td></tr>
            <tr><td><asp:CheckBox ID="ChkWholesale" runat="server" Text="批发" /></td><td><asp:UpdatePanel ID="UpnlWholesale" runat="server"><ContentTemplate>
                <asp:CheckBox ID="ChkEnableWholesale" runat="server" Text="允许批发" AutoPostBack="true" OnCheckedChanged="ChkEnableWholesale_CheckedChanged" />
                <table id="tbWholesale" runat="server" visible="false">
                    <tr><td>数量一：<asp:TextBox ID="TxtNumber_Wholesale1" runat="server" Columns="5" /> 价格一：<asp:TextBox ID="TxtPrice_Wholesale1" runat="server" Columns="8" /></td></tr>
                    <tr><td>数量二：<asp:TextBox ID="TxtNumber_Wholesale2" runat="server" Columns="5" /> 价格二：<asp:TextBox ID="TxtPrice_Wholesale2" runat="server" Columns="8" /></td></tr>
                    <tr><td>数量三：<asp:TextBox ID="TxtNumber_Wholesale3" runat="server" Columns="5" /> 价格三：<asp:TextBox ID="TxtPrice_Wholesale3" runat="server" Columns="8" /></td></tr>
                </table></ContentTemplate></asp:UpdatePanel></td></tr>
            <tr><td><asp:CheckBox ID="ChkEnableSingleSell" runat="server" Text="单独销售" /></td><td><asp:RadioButton ID="RadEnableSingleSell" runat="server" GroupName="SingleSell" Text="允许" Checked="true" />
                <asp:RadioButton ID="RadDisabledSingleSell" runat="server" GroupName="SingleSell" Text="不允许（与其他商品捆绑销售）" /></td></tr>
            <tr id="trDependentProduct" style="display:none"><td>捆绑的商品：</td><td><uc:DependentProduct ID="DependentProduct" runat="server" /></td></tr>
            <tr><td><asp:CheckBox ID="ChkSalePromotion" runat="server" Text="促销" /></td><td><uc:SalePromotion ID="SalePromotion" runat="server" /></td></tr>
            <tr><td><asp:CheckBox ID="ChkPresentPoint" runat="server" Text="赠送" /><pec:ShowPointName ID="ShowPointName1" runat="server" /></td><td><asp:TextBox ID="TxtPresentPoint" runat="server" Columns="5" Text="0" />
                <pec:ShowPointName ID="ShowPointName2" runat="server" Visible="false" /><pec:ShowPointName ID="ShowPointName3" runat="server" Visible="false" /></td></tr>
            <tr><td><asp:CheckBox ID="ChkPresentExp" runat="server" Text="赠送积分" /></td><td><asp:TextBox ID="TxtPresentExp" runat="server" Columns="5" Text="0" /></td></tr>
            <tr><td><asp:CheckBox ID="ChkPresentMoney" runat="server" Text="返还现金券" /></td><td><asp:TextBox ID="TxtPresentMoney" runat="server" Columns="8" Text="0" /></td></tr>
            <tr><td><asp:CheckBox ID="ChkEliteLevel" runat="server" Text="推荐级别" /></td><td><asp:TextBox ID="TxtEliteLevel" runat="server" Columns="5" Text="0" /></td></tr>
            <tr><td><asp:CheckBox ID="ChkPriority" runat="server" Text="优先级" /></td><td><asp:TextBox ID="TxtPriority" runat="server" Columns="5" Text="0" /></td></tr>
            <tr><td><asp:CheckBox ID="ChkHits" runat="server" Text="点击数" /></td><td><asp:TextBox ID="TxtHits" runat="server" Columns="5" Text="0" /></td></tr>
            <tr><td><asp:CheckBox ID="ChkDayHits" runat="server" Text="日点击数" /></td><td><asp:TextBox ID="TxtDayHits" runat="server" Columns="5" Text="0" /></td></tr>
            <tr><td><asp:CheckBox ID="ChkWeekHits" runat="server" Text="周点击数" /></td><td><asp:TextBox ID="TxtWeekHits" runat="server" Columns="5" Text="0" /></td></tr>
            <tr><td><asp:CheckBox ID="ChkMonthHits" runat="server" Text="月点击数" /></td><td><asp:TextBox ID="TxtMonthHits" runat="server" Columns="5" Text="0" /></td></tr>
            <tr><td><asp:CheckBox ID="ChkUpdateTime" runat="server" Text="更新时间" /></td><td><pe:DatePicker ID="PickDate" runat="server" /></td></tr>
            <tr><td><asp:CheckBox ID="ChkTemplateFile" runat="server" Text="模板" /></td><td><pec:TemplateSelectControl ID="FscTemplate" runat="server" /></td></tr>
            <tr><td><asp:CheckBox ID="ChkProductPic" runat="server" Text="商品图片" /></td><td><uc:ProductPic ID="ProductPic1" runat="server" /></td></tr>
            <tr><td><asp:CheckBox ID="ChkProductIntro" runat="server" Text="商品简介" /></td><td><asp:TextBox ID="TxtProductIntro" runat="server" TextMode="MultiLine" Rows="3" Columns="60" /></td></tr>
            <tr><td><asp:CheckBox ID="ChkProductExplain" runat="server" Text="商品介绍" /></td><td><pe:PEeditor ID="ProductExplain" runat="server" /></td></tr>
        </table>
        <p><pec:ExtendedButton ID="BtnBacthSet" runat="server" Text="执行批处理" OnClick="BtnBacthSet_Click" />
            <asp:Button ID="BtnCancel" runat="server" Text="取消" CausesValidation="false" OnClick="BtnCancel_Click" /></p>
    </form>
</body>
</html>
