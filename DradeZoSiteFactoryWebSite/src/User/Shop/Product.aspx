<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" Inherits="DradeZo.SiteFactory.WebSite.User.Shop.ProductUser" %>
<%@ Register TagPrefix="uc" TagName="NodeType" Src="~/Controls/FieldControl/NodeType.ascx" %>
<%@ Register TagPrefix="uc" TagName="SpecialType" Src="~/Controls/FieldControl/SpecialType.ascx" %>
<%@ Register TagPrefix="uc" TagName="KeywordType" Src="~/Controls/FieldControl/KeywordType.ascx" %>
<%@ Register TagPrefix="uc" TagName="Producer" Src="~/Controls/FieldControl/Producer.ascx" %>
<%@ Register TagPrefix="uc" TagName="ProductNumBuilder" Src="~/Controls/Shop/ProductNumBuilder.ascx" %>
<%@ Register TagPrefix="uc" TagName="ProductUnitPicker" Src="~/Controls/Shop/ProductUnitPicker.ascx" %>
<%@ Register TagPrefix="uc" TagName="ProductPic" Src="~/Controls/Shop/ProductPic.ascx" %>
<%@ Register TagPrefix="uc" TagName="MultiplePhoto" Src="~/Controls/Shop/MultiplePhoto.ascx" %>
<%@ Register TagPrefix="uc" TagName="Trademark" Src="~/Controls/FieldControl/Trademark.ascx" %>
<%@ Register TagPrefix="uc" TagName="TaxRateSetting" Src="~/Controls/TaxRateSetting.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>商品</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="SmgeProperties" runat="server" />
        <h3><pe:AlternateLiteral ID="LblTitle" runat="server" Text="商品" /></h3>
        <table>
            <tr><td>所属栏目：</td><td><uc:NodeType ID="NodeType1" runat="server" /></td></tr>
            <tr><td>所属专题：</td><td><uc:SpecialType ID="SpecialType1" runat="server" /></td></tr>
            <tr><td>商品编号：</td><td><uc:ProductNumBuilder ID="ProductNumber1" runat="server" /></td></tr>
            <tr><td>条形码：</td><td><asp:TextBox ID="TxtBarCode" runat="server" MaxLength="50" /></td></tr>
            <tr><td>商品名称：</td><td><asp:TextBox ID="TxtProductName" runat="server" MaxLength="255" Columns="50" />
                <pe:RequiredFieldValidator ID="ValrProductName" runat="server" ControlToValidate="TxtProductName" Display="Dynamic" ErrorMessage="商品名称不能为空！" EnableClientScript="false" /></td></tr>
            <tr><td>关键字：</td><td><uc:KeywordType ID="KeywordType" runat="server" /></td></tr>
            <tr><td>单位：</td><td><uc:ProductUnitPicker ID="ProductUnitPick" runat="server" /></td></tr>
            <tr><td>重量：</td><td><asp:TextBox ID="TxtWeight" runat="server" Columns="8" Text="0" />千克</td></tr>
            <tr><td>服务期限：</td><td><asp:TextBox ID="TxtServiceTerm" runat="server" Columns="5" Text="0" />
                <asp:DropDownList ID="DropServiceTermUnit" runat="server"><asp:ListItem Value="0">年</asp:ListItem><asp:ListItem Value="1">月</asp:ListItem><asp:ListItem Value="2">天</asp:ListItem></asp:DropDownList></td></tr>
            <tr><td>商品类型：</td><td><asp:RadioButtonList ID="RadlProductType" runat="server" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="True">正常</asp:ListItem><asp:ListItem Value="1">特价</asp:ListItem></asp:RadioButtonList>
                <asp:CheckBox ID="ChkIsNew" runat="server" Text="新品" /> <asp:CheckBox ID="ChkIsHot" runat="server" Text="热卖" /> <asp:CheckBox ID="ChkIsBest" runat="server" Text="精品" /></td></tr>
            <tr style='<%= IsShow("DisplayDownloadUrl") %>'><td>下载地址：</td><td><asp:TextBox ID="TxtDownloadUrl" runat="server" Columns="50" /> 说明：<asp:TextBox ID="TxtDownloadUrlRemark" runat="server" Columns="30" /></td></tr>
            <tr style='<%= IsShow("DisplaySetEnableSale") %>'><td>销售：</td><td><asp:CheckBox ID="ChkEnableSale" runat="server" Text="销售中" /></td></tr>
            <tr><td>商品简介：</td><td><asp:TextBox ID="TxtProductIntro" runat="server" TextMode="MultiLine" Rows="3" Columns="60" /></td></tr>
            <tr><td>商品说明：</td><td><pe:PEeditor ID="ProductExplain" runat="server" /></td></tr>
            <tr><td>商品图片：</td><td><uc:ProductPic ID="ProductPic1" runat="server" /></td></tr>
            <tr><td>商品多图：</td><td><uc:MultiplePhoto ID="MultiplePhoto1" runat="server" /></td></tr>
            <tr><td>厂商：</td><td><uc:Producer ID="Producer" runat="server" /></td></tr>
            <tr><td>品牌：</td><td><uc:Trademark ID="Trademark" runat="server" /></td></tr>
            <tr><td>缺货时：</td><td><asp:CheckBox ID="ChkEnableBuyWhenOutofstock" runat="server" Text="允许购买" /></td></tr>
            <tr><td>限购数量：</td><td><asp:UpdatePanel ID="UpnlLimitNum" runat="server"><ContentTemplate><asp:TextBox ID="TxtLimitNum" runat="server" Columns="5" Text="0" AutoPostBack="true" OnTextChanged="TxtLimitNum_TextChanged" />（0 为不限）</ContentTemplate></asp:UpdatePanel></td></tr>
            <tr><td>库存数量：</td><td><asp:TextBox ID="TxtStocks" runat="server" Columns="8" Text="0" /> 报警下限：<asp:TextBox ID="TxtAlarmNum" runat="server" Columns="5" Text="0" /></td></tr>
            <tr><td>库存计算：</td><td><asp:RadioButtonList ID="RadlStocksProject" runat="server" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="True">实际库存</asp:ListItem><asp:ListItem Value="1">预订库存</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><td>含税：</td><td><uc:TaxRateSetting ID="TaxRateTypeSetting" runat="server" /> 税率：<asp:TextBox ID="TxtTaxRate" runat="server" Columns="5" />%</td></tr>
            <tr><td>推荐等级：</td><td><asp:DropDownList ID="DropStars" runat="server"><asp:ListItem>0</asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem Selected="True">3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem></asp:DropDownList></td></tr>
            <tr><td>市场参考价：</td><td><asp:TextBox ID="TxtPrice_Market" runat="server" Columns="10" />
                <pe:PositiveNumValidator ID="VpnumPrice_Market" runat="server" ControlToValidate="TxtPrice_Market" Display="Dynamic" ValidateType="Money" ErrorMessage="市场参考价不正确！" EnableClientScript="false" /></td></tr>
            <tr><td>零售价：</td><td><asp:TextBox ID="TxtPrice" runat="server" Columns="10" />
                <pe:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TxtPrice" Display="Dynamic" ErrorMessage="零售价不能为空！" EnableClientScript="false" />
                <pe:PositiveNumValidator ID="VpnumPrice" runat="server" ControlToValidate="TxtPrice" Display="Dynamic" ValidateType="Money" ErrorMessage="零售价不正确！" EnableClientScript="false" /></td></tr>
            <tr><td>会员价：</td><td><asp:UpdatePanel ID="UpnlGroupPrice" runat="server"><ContentTemplate>
                <asp:RadioButton ID="RadMemberDiscount" runat="server" GroupName="MemberPrice" Text="按会员组的折扣率" Checked="true" AutoPostBack="true" OnCheckedChanged="RadMemberDiscount_CheckChanged" />
                <asp:RadioButton ID="RadMemberPrice" runat="server" GroupName="MemberPrice" Text="统一会员价" AutoPostBack="true" OnCheckedChanged="RadMemberPrice_CheckChanged" />
                <asp:TextBox ID="TxtPrice_Member" runat="server" Columns="10" />
                <pe:PositiveNumValidator ID="VpnumPrice_Member" runat="server" ControlToValidate="TxtPrice_Member" Display="Dynamic" ValidateType="Money" ErrorMessage="会员价不正确！" EnableClientScript="false" />
                <asp:RadioButton ID="RadGroupPrice" runat="server" GroupName="MemberPrice" Text="按会员组定价" AutoPostBack="true" OnCheckedChanged="RadGroupPrice_CheckedChanged" />
                <asp:Repeater ID="RptGroupPrice" runat="server" Visible="false"><ItemTemplate><%# Eval("GroupName") %>：<asp:HiddenField ID="HdnGroupID" runat="server" Value='<%# Eval("GroupId") %>' /><asp:TextBox ID="TxtGroupPrice" runat="server" Columns="8" /> </ItemTemplate></asp:Repeater>
            </ContentTemplate></asp:UpdatePanel></td></tr>
            <tr><td>代理商价：</td><td><asp:UpdatePanel ID="UpnlAgentGroupPrice" runat="server"><ContentTemplate>
                <asp:RadioButton ID="RadAgentDiscount" runat="server" GroupName="AgentPrice" Text="按代理商组的折扣率" Checked="true" AutoPostBack="true" OnCheckedChanged="RadAgentDiscount_CheckChanged" />
                <asp:RadioButton ID="RadAgentPrice" runat="server" GroupName="AgentPrice" Text="统一代理价" AutoPostBack="true" OnCheckedChanged="RadAgentPrice_CheckChanged" />
                <asp:TextBox ID="TxtPrice_Agent" runat="server" Columns="10" />
                <pe:PositiveNumValidator ID="VpnumPrice_Agent" runat="server" ControlToValidate="TxtPrice_Agent" Display="Dynamic" ValidateType="Money" ErrorMessage="代理价不正确！" EnableClientScript="false" />
                <asp:RadioButton ID="RadAgentGroupPrice" runat="server" GroupName="AgentPrice" Text="按代理商组定价" AutoPostBack="true" OnCheckedChanged="RadAgentGroupPrice_CheckedChanged" />
                <asp:Repeater ID="RptAgentGroupPrice" runat="server" Visible="false"><ItemTemplate><%# Eval("GroupName") %>：<asp:HiddenField ID="HdnGroupID" runat="server" Value='<%# Eval("GroupId") %>' /><asp:TextBox ID="TxtAgentGroupPrice" runat="server" Columns="8" /> </ItemTemplate></asp:Repeater>
            </ContentTemplate></asp:UpdatePanel></td></tr>
            <tr><td>批发：</td><td><asp:UpdatePanel ID="UpnlWholesale" runat="server"><ContentTemplate>
                <asp:CheckBox ID="ChkEnableWholesale" runat="server" Text="允许批发" AutoPostBack="true" OnCheckedChanged="ChkEnableWholesale_CheckedChanged" />
                <table id="tbWholesale" runat="server" visible="false">
                    <tr><td>数量一：<asp:TextBox ID="TxtNumber_Wholesale1" runat="server" Columns="5" /> 价格一：<asp:TextBox ID="TxtPrice_Wholesale1" runat="server" Columns="8" /></td></tr>
                    <tr><td>数量二：<asp:TextBox ID="TxtNumber_Wholesale2" runat="server" Columns="5" /> 价格二：<asp:TextBox ID="TxtPrice_Wholesale2" runat="server" Columns="8" /></td></tr>
                    <tr><td>数量三：<asp:TextBox ID="TxtNumber_Wholesale3" runat="server" Columns="5" /> 价格三：<asp:TextBox ID="TxtPrice_Wholesale3" runat="server" Columns="8" /></td></tr>
                </table>
            </ContentTemplate></asp:UpdatePanel></td></tr>
            <tr><td>单独销售：</td><td><asp:RadioButton ID="RadEnableSingleSell" runat="server" GroupName="SingleSell" Text="允许" Checked="true" />
                <asp:RadioButton ID="RadDisabledSingleSell" runat="server" GroupName="SingleSell" Text="不允许（与其他商品捆绑销售）" /></td></tr>
            <tr id="trDependentProducts" style='<%= IsShow("DependentProducts") %>'><td>捆绑的商品：</td><td><asp:ListBox ID="LstDependentProduct" runat="server" DataTextField="ProductName" DataValueField="ProductId" SelectionMode="Multiple" /><asp:HiddenField ID="HdnDependent" runat="server" /></td></tr>
            <tr><td>促销：</td><td><asp:RadioButton ID="RadSalePromotionType1" runat="server" GroupName="SalePromotion" Text="不促销" Checked="true" /><br />
                <asp:RadioButton ID="RadSalePromotionType2" runat="server" GroupName="SalePromotion" Text="买" /><asp:TextBox ID="TxtMinNumber1" runat="server" Columns="3" />送<asp:TextBox ID="TxtPresentNumber1" runat="server" Columns="3" />件本商品<br />
                <asp:RadioButton ID="RadSalePromotionType3" runat="server" GroupName="SalePromotion" Text="买" /><asp:TextBox ID="TxtMinNumber2" runat="server" Columns="3" />送<asp:TextBox ID="TxtPresentNumber2" runat="server" Columns="3" />件赠品<asp:TextBox ID="TxtPresentName" runat="server" /><asp:HiddenField ID="HdnPresentID" runat="server" /><br />
                <asp:RadioButton ID="RadSalePromotionType4" runat="server" GroupName="SalePromotion" Text="买就送" /><asp:TextBox ID="TxtPresentNumber3" runat="server" Columns="3" />件本商品<br />
                <asp:RadioButton ID="RadSalePromotionType5" runat="server" GroupName="SalePromotion" Text="买就送" /><asp:TextBox ID="TxtPresentNumber4" runat="server" Columns="3" />件赠品<asp:TextBox ID="TxtPresentName2" runat="server" /><asp:HiddenField ID="HdnPresentID2" runat="server" /></td></tr>
            <tr><td>赠送：</td><td><pec:ShowPointName ID="ShowPointName2" runat="server" /><asp:TextBox ID="TxtPresentPoint" runat="server" Columns="5" Text="0" />
                <pec:ShowPointName ID="ShowPointName1" runat="server" /> 积分：<asp:TextBox ID="TxtPresentExp" runat="server" Columns="5" Text="0" />
                <pec:ShowPointName ID="ShowPointName3" runat="server" /> 现金券：<asp:TextBox ID="TxtPresentMoney" runat="server" Columns="8" Text="0" /></td></tr>
            <tr><td colspan="2"><asp:UpdatePanel ID="UpnlChildProducts" runat="server"><ContentTemplate>
                <asp:Repeater ID="RepModel" runat="server" OnItemDataBound="RepModel_OnItemDataBound"><ItemTemplate>
                    <div id="Tab" runat="server"><%# Eval("FieldAlias") %>：<pec:FieldControl ID="Field" runat="server" ControlType='<%# Eval("FieldType") %>' FieldAlias='<%# Eval("FieldAlias") %>' /></div>
                </ItemTemplate></asp:Repeater>
                <table><tr id="TRChildProducts" runat="server"><td>
                    <pe:ExtendedGridView ID="EgvChildProducts" runat="server" AutoGenerateColumns="false" OnRowDataBound="EgdvChildProducts_RowDataBound" OnDataBound="EgvChildProducts_DataBound" />
                    <pec:ExtendedLabel ID="LblChildProductsMsg" runat="server" />
                </td></tr></table>
            </ContentTemplate></asp:UpdatePanel></td></tr>
        </table>
        <p><pec:ExtendedButton ID="BtnSave" runat="server" Text="保存" OnClick="BtnSave_Click" /></p>
        <script type="text/javascript">
            function EgvChildproducts_Bindjs() { }
            // The bundled products' IDs go to HdnDependent before saving.
            function SetHdnDependentValue() {
                var list = document.getElementById("<%= LstDependentProduct.ClientID %>"), ids = [];
                for (var i = 0; i < list.options.length; i++) { ids.push(list.options[i].value); }
                document.getElementById("<%= HdnDependent.ClientID %>").value = ids.join(",");
            }
        </script>
    </form>
</body>
</html>
