<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.ProductBatchModify" %>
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
    <title>批量修改商品</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:Wizard ID="WzdProductBachModify" runat="server" DisplaySideBar="false" StartNextButtonText="下一步" StepPreviousButtonText="上一步" FinishPreviousButtonText="上一步"
            FinishCompleteButtonText="执行批量修改" OnNextButtonClick="WzdProductBachModify_NextButtonClick" OnPreviousButtonClick="WzdProductBachModify_PreviousButtonClick"
            OnFinishButtonClick="WzdProductBachModify_FinishButtonClick">
            <WizardSteps>
                <asp:WizardStep ID="WizardStep1" runat="server" Title="选择商品与字段">
                    <table>
                        <tr><td>商品模型：</td><td><asp:DropDownList ID="DropProductModel" runat="server" AutoPostBack="true" DataTextField="ModelName" DataValueField="ModelId"
                            OnSelectedIndexChanged="DropProductModel_SelectedIndexChanged" /></td></tr>
                        <tr><td>查找商品：</td><td><asp:UpdatePanel ID="UpnlSearchType" runat="server"><ContentTemplate>
                            <asp:DropDownList ID="DropSearchType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropSearchType_SelectedIndexChanged">
                                <asp:ListItem Value="0">所有商品</asp:ListItem><asp:ListItem Value="1">商品名称</asp:ListItem><asp:ListItem Value="2">商品ID范围</asp:ListItem>
                                <asp:ListItem Value="3">零售价范围</asp:ListItem><asp:ListItem Value="4">商品编号</asp:ListItem></asp:DropDownList>
                            <asp:TextBox ID="TxtKeyWord" runat="server" Visible="false" /><asp:Literal ID="LtrMsg" runat="server" Text=" 至 " Visible="false" /><asp:TextBox ID="TxtKeyWord2" runat="server" Visible="false" />
                            <asp:Button ID="BtnSearch" runat="server" Text="查找" CausesValidation="false" OnClick="BtnSearch_Click" /></ContentTemplate></asp:UpdatePanel></td></tr>
                        <tr><td>选择商品：</td><td>
                            <asp:UpdatePanel ID="UpnlChooseProduct" runat="server"><ContentTemplate>
                                <asp:ListBox ID="LstSourceProduct" runat="server" SelectionMode="Multiple" Rows="10" DataTextField="Value" DataValueField="Key" /></ContentTemplate></asp:UpdatePanel>
                            <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
                                <asp:Button ID="BtnChoose" runat="server" Text="选择 &gt;&gt;" CausesValidation="false" OnClick="BtnChoose_Click" />
                                <asp:Button ID="BtnDelChoose" runat="server" Text="&lt;&lt; 移除" CausesValidation="false" OnClick="BtnDelChoose_Click" /></ContentTemplate></asp:UpdatePanel>
                            <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate>
                                <asp:ListBox ID="LstTargetProduct" runat="server" SelectionMode="Multiple" Rows="10" DataTextField="Value" DataValueField="Key" /></ContentTemplate></asp:UpdatePanel></td></tr>
                        <tr><td>要修改的字段：</td><td><asp:ListBox ID="LstField" runat="server" SelectionMode="Multiple" Rows="10" DataTextField="Value" DataValueField="Key" />
                            <pe:RequiredFieldValidator ID="ValrField" runat="server" ControlToValidate="LstField" Display="Dynamic" ErrorMessage="请选择要修改的字段！" /></td></tr>
                        <tr><td>修改方式：</td><td><asp:RadioButtonList ID="RadlEditType" runat="server" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="True">统一修改为</asp:ListItem></asp:RadioButtonList></td></tr>
                    </table>
                </asp:WizardStep>
                <asp:WizardStep ID="WizardStep2" runat="server" Title="修改字段">
                    <p>要修改的商品：</p>
                    <asp:DataList ID="DlstProductList" runat="server" RepeatColumns="5" RepeatDirection="Horizontal"><ItemTemplate><%# Eval("Value") %></ItemTemplate></asp:DataList>
                    <table>
                        <tr id="trBarCode" runat="server" visible="false"><td>条形码：</td><td><asp:TextBox ID="TxtBarCode" runat="server" /></td></tr>
                        <tr id="trUnit" runat="server" visible="false"><td>商品单位：</td><td><uc:ProductUnitPicker ID="ProductUnitPick" runat="server" /></td></tr>
                        <tr id="trKeyword" runat="server" visible="false"><td>关键字：</td><td><uc:KeywordType ID="KeywordType" runat="server" /></td></tr>
                        <tr id="trStocksProject" runat="server" visible="false"><td>前台库存计算方式：</td><td><asp:RadioButtonList ID="RadlStocksProject" runat="server" RepeatLayout="Flow">
                            <asp:ListItem Value="0" Selected="True">实际库存</asp:ListItem><asp:ListItem Value="1">预订库存</asp:ListItem></asp:RadioButtonList></td></tr>
                        <tr id="trAlarmNum" runat="server" visible="false"><td>库存报警下限：</td><td><asp:TextBox ID="TxtAlarmNum" runat="server" Columns="5" Text="0" /></td></tr>
                        <tr id="trIncludeTax" runat="server" visible="false"><td>税率设置：</td><td><uc:TaxRateSetting ID="TaxRateTypeSetting" runat="server" /></td></tr>
                        <tr id="trTaxRate" runat="server" visible="false"><td>商品税率：</td><td><asp:TextBox ID="TxtTaxRate" runat="server" Columns="5" Text="0" />%</td></tr>
                        <tr id="trWeight" runat="server" visible="false"><td>商品重量：</td><td><asp:TextBox ID="TxtWeight" runat="server" Columns="5" Text="0" /></td></tr>
                        <tr id="trProductType" runat="server" visible="false"><td>商品类型：</td><td><asp:RadioButtonList ID="RadlProductType" runat="server" RepeatLayout="Flow">
                            <asp:ListItem Value="0" Selected="True">正常</asp:ListItem><asp:ListItem Value="1">特价</asp:ListItem></asp:RadioButtonList></td></tr>
                        <tr id="trIsNew" runat="server" visible="false"><td>是否新品：</td><td><asp:CheckBox ID="ChkIsNew" runat="server" Text="是" /></td></tr>
                        <tr id="trIsHot" runat="server" visible="false"><td>是否热销：</td><td><asp:CheckBox ID="ChkIsHot" runat="server" Text="是" /></td></tr>
                        <tr id="trIsBest" runat="server" visible="false"><td>是否精品：</td><td><asp:CheckBox ID="ChkIsBest" runat="server" Text="是" /></td></tr>
                        <tr id="trServiceTerm" runat="server" visible="false"><td>服务期限：</td><td><asp:TextBox ID="TxtServiceTerm" runat="server" Columns="5" Text="0" />
                            <asp:DropDownList ID="DropServiceTermUnit" runat="server"><asp:ListItem Value="0">年</asp:ListItem><asp:ListItem Value="1">月</asp:ListItem><asp:ListItem Value="2">天</asp:ListItem></asp:DropDownList></td></tr>
                        <tr id="trDownloadUrl" runat="server" visible="false"><td>下载地址：</td><td><asp:TextBox ID="TxtDownloadUrl" runat="server" Columns="50" />
                            <pe:UrlValidator ID="VurlDownloadUrl" runat="server" ControlToValidate="TxtDownloadUrl" Display="Dynamic" ErrorMessage="下载地址不正确！" /></td></tr>
                        <tr id="trDownloadUrlRemark" runat="server" visible="false"><td>下载说明：</td><td><asp:TextBox ID="TxtDownloadUrlRemark" runat="server" Columns="50" /></td></tr>
                        <tr id="trEnableSale" runat="server" visible="false"><td>销售操作：</td><td><asp:CheckBox ID="ChkEnableSale" runat="server" Text="销售中" Checked="true" /></td></tr>
                        <tr id="trProductIntro" runat="server" visible="false"><td>商品简介：</td><td><asp:TextBox ID="TxtProductIntro" runat="server" TextMode="MultiLine" Rows="3" Columns="60" /></td></tr>
                        <tr id="trProductExplain" runat="server" visible="false"><td>详细介绍：</td><td><pe:PEeditor ID="ProductExplain" runat="server" /></td></tr>
                        <uc:ProductPic ID="trProductPic" runat="server" Visible="false" />
                        <tr id="trProducer" runat="server" visible="false"><td>生产商：</td><td><uc:Producer ID="Producer" runat="server" /></td></tr>
                        <tr id="trTrademark" runat="server" visible="false"><td>品牌/商标：</td><td><uc:Trademark ID="Trademark" runat="server" /></td></tr>
                        <tr id="trEnableBuyWhenOutofstock" runat="server" visible="false"><td>缺货时允许购买：</td><td><asp:CheckBox ID="ChkEnableBuyWhenOutofstock" runat="server" Text="是" /></td></tr>
                        <tr id="trLimitNum" runat="server" visible="false"><td>限购数量：</td><td><asp:UpdatePanel ID="UpnlLimitNum" runat="server"><ContentTemplate>
                            <asp:TextBox ID="TxtLimitNum" runat="server" Columns="5" Text="0" AutoPostBack="true" OnTextChanged="TxtLimitNum_TextChanged" />（0 为不限）</ContentTemplate></asp:UpdatePanel></td></tr>
                        <tr id="trStars" runat="server" visible="false"><td>商品推荐等级：</td><td><asp:DropDownList ID="DropStars" runat="server"><asp:ListItem>0</asp:ListItem><asp:ListItem>1</asp:ListItem>
                            <asp:ListItem>2</asp:ListItem><asp:ListItem Selected="True">3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem></asp:DropDownList></td></tr>
                        <tr id="trPrice_Market" runat="server" visible="false"><td>市场参考价：</td><td><asp:TextBox ID="TxtPrice_Market" runat="server" Text="0.00" />元
                            <pe:PositiveNumValidator ID="VpnumPrice_Market" runat="server" ControlToValidate="TxtPrice_Market" Display="Dynamic" ErrorMessage="市场价格式不正确！" /></td></tr>
                        <tr id="trPrice" runat="server" visible="false"><td>当前零售价：</td><td><asp:TextBox ID="TxtPrice" runat="server" Text="0.00" />元
                            <pe:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TxtPrice" Display="Dynamic" ErrorMessage="零售价不能为空！" />
                            <pe:PositiveNumValidator ID="VpnumPrice" runat="server" ControlToValidate="TxtPrice" Display="Dynamic" ErrorMessage="零售价格式不正确！" /></td></tr>
                        <tr id="trWholesale" runat="server" visible="false"><td>批发设置：</td><td><asp:UpdatePanel ID="UpnlWholesale" runat="server"><ContentTemplate>
                            <asp:CheckBox ID="ChkEnableWholesale" runat="server" Text="允许批发" AutoPostBack="true" OnCheckedChanged="ChkEnableWholesale_CheckedChanged" />
                            <table id="tbWholesale" runat="server" visible="false">
                                <tr><td>数量一：<asp:TextBox ID="TxtNumber_Wholesale1" runat="server" Columns="5" /> 价格一：<asp:TextBox ID="TxtPrice_Wholesale1" runat="server" Columns="8" /></td></tr>
                                <tr><td>数量二：<asp:TextBox ID="TxtNumber_Wholesale2" runat="server" Columns="5" /> 价格二：<asp:TextBox ID="TxtPrice_Wholesale2" runat="server" Columns="8" /></td></tr>
                                <tr><td>数量三：<asp:TextBox ID="TxtNumber_Wholesale3" runat="server" Columns="5" /> 价格三：<asp:TextBox ID="TxtPrice_Wholesale3" runat="server" Columns="8" /></td></tr>
                            </table></ContentTemplate></asp:UpdatePanel></td></tr>
                        <tr id="trSingleSell" runat="server" visible="false"><td>单独销售：</td><td><asp:RadioButton ID="RadEnableSingleSell" runat="server" GroupName="SingleSell" Text="允许" Checked="true" />
                            <asp:RadioButton ID="RadDisabledSingleSell" runat="server" GroupName="SingleSell" Text="不允许（与其他商品捆绑销售）" /></td></tr>
                        <tr id="trDependentProducts" runat="server" visible="false"><td>捆绑的商品：</td><td><uc:DependentProduct ID="DependentProduct" runat="server" /></td></tr>
                        <tr id="trSalePromotion" runat="server" visible="false"><td>促销方案：</td><td><uc:SalePromotion ID="SalePromotion" runat="server" /></td></tr>
                        <tr id="trPresentPoint" runat="server" visible="false"><td>赠送<pec:ShowPointName ID="ShowPointName2" runat="server" />：</td><td><asp:TextBox ID="TxtPresentPoint" runat="server" Columns="5" Text="0" />
                            <pec:ShowPointName ID="ShowPointName1" runat="server" Visible="false" /></td></tr>
                        <tr id="trPresentExp" runat="server" visible="false"><td>购物积分：</td><td><asp:TextBox ID="TxtPresentExp" runat="server" Columns="5" Text="0" /></td></tr>
                        <tr id="trPresentMoney" runat="server" visible="false"><td>赠送现金券：</td><td><asp:TextBox ID="TxtPresentMoney" runat="server" Columns="8" Text="0" /></td></tr>
                        <tr id="trEliteLevel" runat="server" visible="false"><td>推荐级别：</td><td><asp:TextBox ID="TxtEliteLevel" runat="server" Columns="5" Text="0" />
                            <pe:RequiredFieldValidator ID="ValrEliteLevel" runat="server" ControlToValidate="TxtEliteLevel" Display="Dynamic" ErrorMessage="推荐级别不能为空！" />
                            <pe:NumberValidator ID="VnumEliteLevel" runat="server" ControlToValidate="TxtEliteLevel" Display="Dynamic" ErrorMessage="推荐级别必须是整数！" /></td></tr>
                        <tr id="trPriority" runat="server" visible="false"><td>优先级：</td><td><asp:TextBox ID="TxtPriority" runat="server" Columns="5" Text="0" />
                            <pe:RequiredFieldValidator ID="ValrPriority" runat="server" ControlToValidate="TxtPriority" Display="Dynamic" ErrorMessage="优先级不能为空！" />
                            <pe:NumberValidator ID="VnumPriority" runat="server" ControlToValidate="TxtPriority" Display="Dynamic" ErrorMessage="优先级必须是整数！" /></td></tr>
                        <tr id="trHits" runat="server" visible="false"><td>点击数：</td><td><asp:TextBox ID="TxtHits" runat="server" Columns="5" Text="0" />
                            <pe:RequiredFieldValidator ID="ValrHits" runat="server" ControlToValidate="TxtHits" Display="Dynamic" ErrorMessage="点击数不能为空！" />
                            <pe:NumberValidator ID="VnumHits" runat="server" ControlToValidate="TxtHits" Display="Dynamic" ErrorMessage="点击数必须是整数！" /></td></tr>
                        <tr id="trDayHits" runat="server" visible="false"><td>日点击数：</td><td><asp:TextBox ID="TxtDayHits" runat="server" Columns="5" Text="0" />
                            <pe:RequiredFieldValidator ID="ValrDayHits" runat="server" ControlToValidate="TxtDayHits" Display="Dynamic" ErrorMessage="日点击数不能为空！" />
                            <pe:NumberValidator ID="VnumDayHits" runat="server" ControlToValidate="TxtDayHits" Display="Dynamic" ErrorMessage="日点击数必须是整数！" /></td></tr>
                        <tr id="trWeekHits" runat="server" visible="false"><td>周点击数：</td><td><asp:TextBox ID="TxtWeekHits" runat="server" Columns="5" Text="0" />
                            <pe:RequiredFieldValidator ID="ValrWeekHits" runat="server" ControlToValidate="TxtWeekHits" Display="Dynamic" ErrorMessage="周点击数不能为空！" />
                            <pe:NumberValidator ID="VnumWeekHits" runat="server" ControlToValidate="TxtWeekHits" Display="Dynamic" ErrorMessage="周点击数必须是整数！" /></td></tr>
                        <tr id="trMonthHits" runat="server" visible="false"><td>月点击数：</td><td><asp:TextBox ID="TxtMonthHits" runat="server" Columns="5" Text="0" />
                            <pe:RequiredFieldValidator ID="ValrMonthHits" runat="server" ControlToValidate="TxtMonthHits" Display="Dynamic" ErrorMessage="月点击数不能为空！" />
                            <pe:NumberValidator ID="VnumMonthHits" runat="server" ControlToValidate="TxtMonthHits" Display="Dynamic" ErrorMessage="月点击数必须是整数！" /></td></tr>
                        <tr id="trUpdateTime" runat="server" visible="false"><td>更新时间：</td><td><pe:DatePicker ID="PickDate" runat="server" />
                            <pe:RequiredFieldValidator ID="ReqPickDate" runat="server" ControlToValidate="PickDate" Display="Dynamic" ErrorMessage="更新时间不能为空！" /></td></tr>
                        <tr id="trTemplate" runat="server" visible="false"><td>内容页模板：</td><td><pec:TemplateSelectControl ID="FscTemplate" runat="server" /></td></tr>
                    </table>
                    <asp:Repeater ID="RepModel" runat="server" OnItemDataBound="RepModel_OnItemDataBound"><ItemTemplate>
                        <div><%# Eval("FieldAlias") %>：<pec:FieldControl ID="Field" runat="server" ControlType='<%# Eval("FieldType") %>' FieldName='<%# Eval("FieldName") %>'
                            FieldAlias='<%# Eval("FieldAlias") %>' Settings='<%# Eval("Settings") %>' EnableNull='<%# Eval("EnableNull") %>' IsAdminManage="true" /></div>
                    </ItemTemplate></asp:Repeater>
                </asp:WizardStep>
            </WizardSteps>
        </asp:Wizard>
    </form>
</body>
</html>
