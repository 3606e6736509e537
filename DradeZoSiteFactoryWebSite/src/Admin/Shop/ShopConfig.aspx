<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.ShopConfigUI" %>
<%@ Register TagPrefix="uc" TagName="TaxRateSetting" Src="~/Controls/TaxRateSetting.ascx" %>
<%@ Register TagPrefix="uc" TagName="RegionControl" Src="~/Controls/RegionControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>商城参数设置</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="SmgeRegion" runat="server" />
        <h3><asp:Label ID="LblTitle" runat="server" Text="商城参数设置" /></h3>
        <table>
            <tr><td>允许游客购物：</td><td><asp:RadioButtonList ID="RadlEnableGuestBuy" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="true">是</asp:ListItem><asp:ListItem Value="false">否</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><td>税率设置：</td><td><uc:TaxRateSetting ID="TaxRateTypeSet" runat="server" /></td></tr>
            <tr><td>税率：</td><td><asp:TextBox ID="TxtTaxRate" runat="server" Columns="5" />%
                <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="TxtTaxRate" Operator="DataTypeCheck" Type="Double" Display="Dynamic" ErrorMessage="税率须为数字！" /></td></tr>
            <tr><td>订单编号前缀：</td><td><asp:TextBox ID="TxtPrefixOrderFormNum" runat="server" MaxLength="10" /></td></tr>
            <tr><td>付款单编号前缀：</td><td><asp:TextBox ID="TxtPrefixPaymentNum" runat="server" MaxLength="10" /></td></tr>
            <tr><td>商城所在地区：</td><td><uc:RegionControl ID="Region1" runat="server" /></td></tr>
            <tr><td>商城所在地邮编：</td><td><asp:TextBox ID="TxtPostCode" runat="server" MaxLength="10" />
                <asp:RegularExpressionValidator ID="ValePostCode" runat="server" ControlToValidate="TxtPostCode" ValidationExpression="\d{6}" Display="Dynamic" ErrorMessage="邮编格式不正确！" /></td></tr>
            <tr><td>启用分期付款：</td><td><asp:RadioButton ID="RadlEnablePartPay1" runat="server" GroupName="EnablePartPay" Text="是" />
                <asp:RadioButton ID="RadlEnablePartPay0" runat="server" GroupName="EnablePartPay" Text="否" /></td></tr>
            <tr id="partAgeTR"><td>分期付款期数：</td><td><asp:TextBox ID="txtAge" runat="server" Columns="5" />
                <asp:RangeValidator ID="ValrPriceAge" runat="server" ControlToValidate="txtAge" Type="Integer" MinimumValue="0" MaximumValue="100" Display="Dynamic" ErrorMessage="期数须为 0 到 100 的整数！" /></td></tr>
            <tr><td>每笔订单的商品数上限：</td><td><asp:TextBox ID="txtOrderProductNumber" runat="server" Columns="5" />（0 为不限）
                <asp:RequiredFieldValidator ID="valrOrderProductNumber" runat="server" ControlToValidate="txtOrderProductNumber" Display="Dynamic" ErrorMessage="商品数上限不能为空！" />
                <asp:RangeValidator ID="valrOrderProductNumberMin" runat="server" ControlToValidate="txtOrderProductNumber" Type="Integer" MinimumValue="0" MaximumValue="100000" Display="Dynamic" ErrorMessage="商品数上限须为不小于 0 的整数！" /></td></tr>
            <tr><td>每消费 1 元赠送<pec:ShowPointName ID="ShowPointName1" runat="server" />：</td><td><asp:TextBox ID="TxtMoneyPresentPoint" runat="server" Columns="8" /> <pec:ShowPointName ID="PointUnit" runat="server" />（<pec:ShowPointName ID="PointName" runat="server" />可为小数）</td></tr>
            <tr><td>支付时需输入支付密码：</td><td><asp:RadioButtonList ID="RadPayPassword" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="true">是</asp:ListItem><asp:ListItem Value="false">否</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><td>启用优惠券：</td><td><asp:RadioButtonList ID="RadlEnableCoupon" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="true">是</asp:ListItem><asp:ListItem Value="false">否</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><td>订单需指定跟单员：</td><td><asp:RadioButtonList ID="RadlSetFunctionary" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="true">是</asp:ListItem><asp:ListItem Value="false">否</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><td>上传商品图片时生成缩略图：</td><td><asp:RadioButtonList ID="RadlThumb" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="true">是</asp:ListItem><asp:ListItem Value="false">否</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><td>上传商品图片时加水印：</td><td><asp:RadioButtonList ID="RadlWatermark" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="true">是</asp:ListItem><asp:ListItem Value="false">否</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><td>购物车显示商品类型：</td><td><asp:RadioButtonList ID="RadGwcProductType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="true">是</asp:ListItem><asp:ListItem Value="false">否</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><td>结算页显示商品类型：</td><td><asp:RadioButtonList ID="RadPaymentProductType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="true">是</asp:ListItem><asp:ListItem Value="false">否</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><td>订单预览显示商品类型：</td><td><asp:RadioButtonList ID="RadPreviewProductType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="true">是</asp:ListItem><asp:ListItem Value="false">否</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><td>购物车显示销售类型：</td><td><asp:RadioButtonList ID="RadGwcSaleType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="true">是</asp:ListItem><asp:ListItem Value="false">否</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><td>结算页显示销售类型：</td><td><asp:RadioButtonList ID="RadPaymentSaleType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="true">是</asp:ListItem><asp:ListItem Value="false">否</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><td>订单预览显示销售类型：</td><td><asp:RadioButtonList ID="RadPreviewSaleType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="true">是</asp:ListItem><asp:ListItem Value="false">否</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><td>购物车显示市场价：</td><td><asp:RadioButtonList ID="RadGwcMarkPrice" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="true">是</asp:ListItem><asp:ListItem Value="false">否</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><td>结算页显示市场价：</td><td><asp:RadioButtonList ID="RadPaymentMarkPrice" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="true">是</asp:ListItem><asp:ListItem Value="false">否</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><td>订单预览显示市场价：</td><td><asp:RadioButtonList ID="RadPreviewMarkPrice" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="true">是</asp:ListItem><asp:ListItem Value="false">否</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><td>购物车显示商品缩略图：</td><td><asp:RadioButtonList ID="RadGwcProducdtThumb" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" AutoPostBack="true" OnSelectedIndexChanged="RadGwcProducdtThumb_SelectedIndexChanged"><asp:ListItem Value="true">是</asp:ListItem><asp:ListItem Value="false">否</asp:ListItem></asp:RadioButtonList>
                <table id="tblGwcProductThumbSize" runat="server"><tr><td>宽：<asp:TextBox ID="txtGwcProductThumbWidth" runat="server" Columns="5" /> 高：<asp:TextBox ID="txtGwcProductThumbHeight" runat="server" Columns="5" /> 像素</td></tr></table></td></tr>
            <tr><td>结算页显示商品缩略图：</td><td><asp:RadioButtonList ID="RadPaymentProductThumb" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" AutoPostBack="true" OnSelectedIndexChanged="RadPaymentProductThumb_SelectedIndexChanged"><asp:ListItem Value="true">是</asp:ListItem><asp:ListItem Value="false">否</asp:ListItem></asp:RadioButtonList>
                <table id="tblPaymentProductThumbSize" runat="server"><tr><td>宽：<asp:TextBox ID="txtPaymentProductThumbWidth" runat="server" Columns="5" /> 高：<asp:TextBox ID="txtPaymentProductThumbHeight" runat="server" Columns="5" /> 像素</td></tr></table></td></tr>
            <tr><td>订单预览显示商品缩略图：</td><td><asp:RadioButtonList ID="RadPreviewProductThumb" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" AutoPostBack="true" OnSelectedIndexChanged="RadPreviewProductThumb_SelectedIndexChanged"><asp:ListItem Value="true">是</asp:ListItem><asp:ListItem Value="false">否</asp:ListItem></asp:RadioButtonList>
                <table id="tblPreviewProductThumbSize" runat="server"><tr><td>宽：<asp:TextBox ID="txtPreviewProductThumbWidth" runat="server" Columns="5" /> 高：<asp:TextBox ID="txtPreviewProductThumbHeight" runat="server" Columns="5" /> 像素</td></tr></table></td></tr>
            <tr><td>订单商品列表显示缩略图：</td><td><asp:RadioButtonList ID="RadShowOrderProductListThumb" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" AutoPostBack="true" OnSelectedIndexChanged="RadShowOrderProductListThumb_SelectedIndexChanged"><asp:ListItem Value="true">是</asp:ListItem><asp:ListItem Value="false">否</asp:ListItem></asp:RadioButtonList>
                <table id="tblOrderProductListThumbSize" runat="server"><tr><td>宽：<asp:TextBox ID="txtOrderProductListThumbWidth" runat="server" Columns="5" /> 高：<asp:TextBox ID="txtOrderProductListThumbHeight" runat="server" Columns="5" /> 像素</td></tr></table></td></tr>
            <tr><td>商品列表显示缩略图：</td><td><asp:RadioButtonList ID="RadShowProducdtListThumb" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" AutoPostBack="true" OnSelectedIndexChanged="RadShowProducdtListThumb_SelectedIndexChanged"><asp:ListItem Value="true">是</asp:ListItem><asp:ListItem Value="false">否</asp:ListItem></asp:RadioButtonList>
                <table id="tblProductListThumbSize" runat="server"><tr><td>宽：<asp:TextBox ID="txtProductListThumbWidth" runat="server" Columns="5" /> 高：<asp:TextBox ID="txtProductListThumbHeight" runat="server" Columns="5" /> 像素</td></tr></table></td></tr>
            <tr><td>“继续购物”的地址：</td><td><asp:TextBox ID="TxtContinueBuy" runat="server" Columns="50" /></td></tr>
            <tr><td>“再次购买”的地址：</td><td><asp:TextBox ID="TxtAgainBuy" runat="server" Columns="50" /></td></tr>
            <tr><td>购物车：</td><td><asp:CheckBox ID="chkShoppingCartSendPresent" runat="server" Text="满足促销方案时赠送促销商品" /></td></tr>
            <tr><td>在线支付点卡后：</td><td><asp:CheckBox ID="chkCardOnlinePayMessage" runat="server" Text="发站内短消息" />
                <asp:CheckBox ID="chkCardOnlinePayMobilePhone" runat="server" Text="发手机短信" /> <asp:CheckBox ID="chkCardOnlinePayMail" runat="server" Text="发电子邮件" /></td></tr>
        </table>
        <p><pec:ExtendedButton ID="BtnSubmit" runat="server" Text="保存设置" OnClick="BtnSubmit_Click" /></p>
    </form>
</body>
</html>
