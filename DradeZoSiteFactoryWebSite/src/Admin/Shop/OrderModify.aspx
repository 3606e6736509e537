<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.OrderModify" %>
<%@ Register TagPrefix="uc" TagName="FloatingDialog" Src="~/Controls/FloatingDialog.ascx" %>
<%@ Register TagPrefix="uc" TagName="SelectAgent" Src="~/Controls/SelectAgent.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>修改订单</title>
    <script type="text/javascript">
        function BatchAddProducts(arg) { __doPostBack('<%= UpdatePanel2.ClientID %>', arg); }
        function BatchAddCrieditProducts(arg) { __doPostBack('<%= UplCreditProduct.ClientID %>', arg); }
        function SetFunctionary(name) {
            document.getElementById('<%= TxtFunctionary.ClientID %>').value = name;
            document.getElementById('<%= HdnFunctionary.ClientID %>').value = name;
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="SmgePayment" runat="server" />
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <table>
            <tr><td>订单编号：</td><td><asp:Label ID="LblOrderNum" runat="server" /></td><td>客户名称：</td><td><asp:Label ID="LblClientName" runat="server" /></td></tr>
            <tr><td>会员名：</td><td><asp:Label ID="LblUserName" runat="server" /> <asp:Label ID="LblUserExp" runat="server" /></td><td>下单时间：</td><td><asp:Label ID="LblInputTime" runat="server" /></td></tr>
            <tr><td>需要发票：</td><td><asp:Label ID="LblNeedInvoice" runat="server" /></td><td>已开发票：</td><td><asp:Label ID="LblInvoiced" runat="server" /></td></tr>
            <tr><td>订单状态：</td><td><pec:ExtendedLabel ID="LblStatus" runat="server" /></td><td>付款状态：</td><td><pec:ExtendedLabel ID="LblMoneyTotal" runat="server" /></td></tr>
            <tr><td>物流状态：</td><td><pec:ExtendedLabel ID="LblDeliverStatus" runat="server" /></td><td></td><td></td></tr>
            <tr><td>收货人：</td><td><asp:TextBox ID="TxtContacterName" runat="server" />
                <pe:RequiredFieldValidator ID="ValrContacterName" runat="server" ControlToValidate="TxtContacterName" Display="Dynamic" ErrorMessage="请填写收货人！" /></td>
                <td>电话：</td><td><asp:TextBox ID="TxtPhone" runat="server" />
                <pe:RegexValidator ID="VtelPhone" runat="server" ControlToValidate="TxtPhone" ValidateType="Telephone" Display="Dynamic" ErrorMessage="电话号码不正确！" />
                <asp:CustomValidator ID="ValxPhone" runat="server" Display="Dynamic" ErrorMessage="电话与手机至少填写一个！" OnServerValidate="ValxPhone_ServerValidate" ValidateEmptyText="true" /></td></tr>
            <tr><td>收货地址：</td><td><asp:TextBox ID="TxtAddress" runat="server" Columns="40" />
                <pe:RequiredFieldValidator ID="ValrAddress" runat="server" ControlToValidate="TxtAddress" Display="Dynamic" ErrorMessage="请填写收货地址！" /></td>
                <td>邮政编码：</td><td><asp:TextBox ID="TxtZipCode" runat="server" />
                <pe:RequiredFieldValidator ID="ValrZipCode" runat="server" ControlToValidate="TxtZipCode" Display="Dynamic" ErrorMessage="请填写邮政编码！" />
                <pe:RegexValidator ID="VzipZipCode" runat="server" ControlToValidate="TxtZipCode" ValidateType="ZipCode" Display="Dynamic" ErrorMessage="邮政编码不正确！" /></td></tr>
            <tr><td>电子邮件：</td><td><asp:TextBox ID="TxtEmail" runat="server" />
                <pe:RequiredFieldValidator ID="ValrEmail" runat="server" ControlToValidate="TxtEmail" Display="Dynamic" ErrorMessage="请填写电子邮件！" />
                <pe:RegexValidator ID="VmailEmail" runat="server" ControlToValidate="TxtEmail" ValidateType="Email" Display="Dynamic" ErrorMessage="电子邮件不正确！" /></td>
                <td>手机：</td><td><asp:TextBox ID="TxtMobile" runat="server" />
                <pe:RegexValidator ID="VmblMobile" runat="server" ControlToValidate="TxtMobile" ValidateType="Mobile" Display="Dynamic" ErrorMessage="手机号码不正确！" /></td></tr>
            <tr><td>跟单员：</td><td><asp:TextBox ID="TxtFunctionary" runat="server" ReadOnly="true" /><asp:HiddenField ID="HdnFunctionary" runat="server" />
                <uc:FloatingDialog ID="FdFunctionary" runat="server" Name="选择跟单员" Title="选择跟单员" ShowType="1" Width="500" Height="400" LoadUrl="../User/AdminExport.aspx?JsFunctionName=SetFunctionary" /></td>
                <td>开始日期：</td><td><pe:DatePicker ID="DpkBeginDate" runat="server" />
                <pe:RegexValidator ID="VdateBeginDate" runat="server" ControlToValidate="DpkBeginDate" ValidateType="Date" Display="Dynamic" ErrorMessage="日期不正确！" /></td></tr>
            <tr id="TdAgent" runat="server"><td>代理商：</td><td colspan="3"><uc:SelectAgent ID="SelectAgent1" runat="server" /></td></tr>
            <tr><td>发票信息：</td><td><asp:TextBox ID="TxtInvoiceContent" runat="server" TextMode="MultiLine" Rows="2" Columns="40" /></td>
                <td></td><td><asp:CheckBox ID="ChkNeedInvoice" runat="server" Text="需要发票" AutoPostBack="true" OnCheckedChanged="ChkNeedInvoice_CheckedChanged" /></td></tr>
            <tr><td>订单类别：</td><td><asp:DropDownList ID="DropOrderType" runat="server" DataTextField="DataTextField" DataValueField="DataValueField" AppendDataBoundItems="true"><asp:ListItem Value="0">（无）</asp:ListItem></asp:DropDownList></td>
                <td>送货方式：</td><td><asp:DropDownList ID="DropDeliverType" runat="server" DataTextField="TypeName" DataValueField="TypeId" /></td></tr>
            <tr><td><asp:Label ID="LblPaymentType" runat="server" Text="付款方式：" /></td><td><asp:DropDownList ID="DropPaymentType" runat="server" DataTextField="TypeName" DataValueField="TypeId" /></td>
                <td>备注：</td><td><asp:TextBox ID="TxtMemo" runat="server" /></td></tr>
            <tr id="TdDeliverChargeType" runat="server"><td>运费：</td><td colspan="3"><asp:RadioButtonList ID="RadlDeliverChargeType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" Enabled="false">
                <asp:ListItem Value="0" Selected="True">不变</asp:ListItem><asp:ListItem Value="1">按送货方式重新计算</asp:ListItem><asp:ListItem Value="2">指定运费</asp:ListItem></asp:RadioButtonList>
                <asp:TextBox ID="TxtDeliverCharge" runat="server" Columns="8" Enabled="false" />元</td></tr>
        </table>
        <asp:Repeater ID="RepModel" runat="server" OnItemDataBound="RepModel_OnItemDataBound"><ItemTemplate>
            <div id="Tab" runat="server"><%# Eval("FieldAlias") %>：<pec:FieldControl ID="Field" runat="server" ControlType='<%# Eval("FieldType") %>' FieldAlias='<%# Eval("FieldAlias") %>' FieldName='<%# Eval("FieldName") %>' IsAdminManage="true" /></div>
        </ItemTemplate></asp:Repeater>
        <uc:FloatingDialog ID="FdAddProduct" runat="server" Name="添加商品" Title="添加商品" ShowType="1" Width="700" Height="450" Visible="false" LoadUrl="ProductPicker.aspx?ReturnJsFunction=BatchAddProducts" />
        <asp:UpdatePanel ID="UplCreditProduct" runat="server" OnLoad="UplCreditProduct_Load"><ContentTemplate>
            <table>
                <asp:Repeater ID="RptCreditProduct" runat="server" OnItemDataBound="RptCreditProduct_ItemDataBound" OnItemCommand="RptCreditProduct_ItemCommand">
                    <HeaderTemplate><tr><th>积分商品</th><th>数量</th><th>所需积分</th><th>库存</th><th>服务期限</th><th>备注</th><th></th></tr></HeaderTemplate>
                    <ItemTemplate><tr><td><%# Eval("ProductName") %></td>
                        <td><asp:TextBox ID="TxtAmount" runat="server" Columns="4" Text='<%# Eval("Amount") %>' /></td>
                        <td><%# Eval("SubTotal", "{0:N2}") %></td>
                        <td><asp:Label ID="LblStock" runat="server" /> <asp:Label ID="LblStockState" runat="server" /></td>
                        <td><asp:TextBox ID="TxtServiceTerm" runat="server" Columns="3" Text='<%# Eval("ServiceTerm") %>' />
                            <asp:DropDownList ID="DropServiceTermUnit" runat="server"><asp:ListItem Value="0">年</asp:ListItem><asp:ListItem Value="1">月</asp:ListItem><asp:ListItem Value="2">日</asp:ListItem></asp:DropDownList></td>
                        <td><asp:TextBox ID="TxtItemRemark" runat="server" Columns="10" Text='<%# Eval("Remark") %>' /></td>
                        <td><asp:LinkButton ID="LbtnDelete" runat="server" CommandName="DelOrderItem" CommandArgument='<%# Eval("ProductId") + "|" + Eval("TableName") + "|" + Eval("SaleType") + "|" + Eval("SubTotal") %>' OnClientClick="return confirm('确定要删除此商品吗？');">删除</asp:LinkButton></td></tr></ItemTemplate>
                </asp:Repeater>
            </table>
        </ContentTemplate></asp:UpdatePanel>
        <asp:UpdatePanel ID="UpdatePanel2" runat="server" OnLoad="UplOrderItem_Load"><ContentTemplate>
            <table>
                <asp:Repeater ID="RptOrderItem" runat="server" OnItemDataBound="RptOrderItem_ItemDataBound" OnItemCommand="RptOrderItem_ItemCommand">
                    <HeaderTemplate><tr><th>商品名称</th><th>属性</th><th>单位</th><th>数量</th><th>市场价</th><th>单价</th><th>实价</th><th>小计</th><th>库存</th><th>服务期限</th><th>备注</th><th></th></tr></HeaderTemplate>
                    <ItemTemplate><tr><td><%# Eval("ProductName") %></td><td><%# Eval("Property") %></td><td><%# Eval("Unit") %></td>
                        <td><asp:TextBox ID="TxtAmount" runat="server" Columns="4" Text='<%# Eval("Amount") %>' /></td>
                        <td><%# Eval("PriceMarket", "{0:N2}") %></td>
                        <td><asp:TextBox ID="TxtPrice" runat="server" Columns="7" Text='<%# Eval("Price", "{0:0.00}") %>' /></td>
                        <td><asp:TextBox ID="TxtTruePrice" runat="server" Columns="7" Text='<%# Eval("TruePrice", "{0:0.00}") %>' /></td>
                        <td><%# Eval("SubTotal", "{0:N2}") %></td>
                        <td><asp:Literal ID="LtrStock" runat="server" /> <asp:Label ID="LblStockState" runat="server" /></td>
                        <td><asp:TextBox ID="TxtServiceTerm" runat="server" Columns="3" Text='<%# Eval("ServiceTerm") %>' />
                            <asp:DropDownList ID="DropServiceTermUnit" runat="server"><asp:ListItem Value="0">年</asp:ListItem><asp:ListItem Value="1">月</asp:ListItem><asp:ListItem Value="2">日</asp:ListItem></asp:DropDownList></td>
                        <td><asp:TextBox ID="TxtItemRemark" runat="server" Columns="10" Text='<%# Eval("Remark") %>' /></td>
                        <td><asp:LinkButton ID="LbtnDelete" runat="server" CommandName="DelOrderItem" CommandArgument='<%# Eval("ProductId") + "|" + Eval("TableName") + "|" + Eval("SaleType") + "|" + Eval("SubTotal") %>' OnClientClick="return confirm('确定要删除此商品吗？');">删除</asp:LinkButton></td></tr></ItemTemplate>
                </asp:Repeater>
            </table>
            <div id="Note" runat="server" visible="false"><asp:Localize ID="Localize22" runat="server" Text="订单满额，可以" /><asp:Label ID="LblPrice" runat="server" /><asp:Localize ID="Localize23" runat="server" Text="元换购以下促销商品之一：" /></div>
            <table>
                <asp:Repeater ID="RptPresentList" runat="server" OnItemDataBound="RptPresentList_ItemDataBound" Visible="false">
                    <HeaderTemplate><tr><th></th><th id="changePresentHeaderImage" runat="server">图片</th><th>促销商品</th><th id="changePresentHeaderProductType" runat="server">类型</th>
                        <th id="changePresentHeaderSaleType" runat="server">销售类型</th><th id="changePresentHeaderMarkPrice" runat="server">市场价</th><th>实价</th><th>小计</th></tr></HeaderTemplate>
                    <ItemTemplate><tr><td><input type="radio" name="RdbPresentId" value='<%# Eval("PresentId") %>' /></td>
                        <td id="changePresentImage" runat="server"><pec:ExtendedImage ID="changePresentListImage" runat="server" /></td>
                        <td><%# Eval("PresentName") %></td><td id="changePresentType" runat="server">促销商品</td><td id="changeSaleType" runat="server">换购</td>
                        <td id="changeMarkPrice" runat="server"><asp:Literal ID="LitChangePresentPriceMarket" runat="server" /></td>
                        <td><asp:Literal ID="LitChangePresentTruePrice" runat="server" /></td><td><asp:Literal ID="LitChangePresentSubTotal" runat="server" /></td></tr></ItemTemplate>
                </asp:Repeater>
            </table>
        </ContentTemplate></asp:UpdatePanel>
        <asp:HiddenField ID="HdnOrderId" runat="server" />
        <asp:HiddenField ID="HdnState" runat="server" />
        <asp:HiddenField ID="HdnMoneyTotal" runat="server" />
        <asp:HiddenField ID="HdnMoneyGoods" runat="server" />
        <asp:HiddenField ID="HdnDiscountPayment" runat="server" />
        <asp:HiddenField ID="HdnCouponID" runat="server" />
        <p><asp:Button ID="BtnSave" runat="server" Text="保存修改" OnClick="BtnSave_Click" />
            <asp:Button ID="BtnSaveCreditProductOrder" runat="server" Text="保存修改" OnClick="BtnSaveCreditProductOrder_Click" />
            <asp:Button ID="BtnCancel" runat="server" Text="返回" CausesValidation="false" OnClick="BtnCancel_Click" /></p>
    </form>
</body>
</html>
