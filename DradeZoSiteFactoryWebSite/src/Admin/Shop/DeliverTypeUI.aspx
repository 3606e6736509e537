<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.DeliverTypeUI" %>
<%@ Register TagPrefix="uc" TagName="TaxRateSetting" Src="~/Controls/TaxRateSetting.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>送货方式</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <h3><asp:Label ID="LblTitle" runat="server" /></h3>
        <pec:ExtendedLiteral ID="LtrShowStep" runat="server" Text="按重量计算运费的送货方式保存后，可在修改页按省份另设运费。" />
        <table>
            <tr><td>送货方式名称：</td><td><asp:TextBox ID="TxtTypeName" runat="server" MaxLength="50" />
                <pe:RequiredFieldValidator ID="ValrTypeName" runat="server" ControlToValidate="TxtTypeName" Display="Dynamic" ErrorMessage="送货方式名称不能为空！" /></td></tr>
            <tr><td>说明：</td><td><asp:TextBox ID="TxtIntro" runat="server" TextMode="MultiLine" Columns="50" Rows="3" /></td></tr>
            <tr><td>运费计算方式：</td><td><asp:RadioButtonList ID="RadlChargeType" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" CausesValidation="false" OnSelectedIndexChanged="RadlChargeType_SelectedIndexChanged">
                <asp:ListItem Value="0" Selected="True">免费</asp:ListItem><asp:ListItem Value="1">按重量</asp:ListItem><asp:ListItem Value="2">按订单金额的百分比</asp:ListItem>
                <asp:ListItem Value="3">固定运费</asp:ListItem></asp:RadioButtonList></td></tr>
            <tbody id="TbodyTaxRateSetting" runat="server"><tr><td>运费含税方式：</td><td><uc:TaxRateSetting ID="TaxRateSet" runat="server" /></td></tr></tbody>
            <tbody id="TbodyTaxRate" runat="server"><tr><td>运费税率：</td><td><asp:TextBox ID="TxtTaxRate" runat="server" Columns="5" Text="0" />%
                <asp:RangeValidator ID="ValrTaxRate" runat="server" ControlToValidate="TxtTaxRate" Type="Double" MinimumValue="0" MaximumValue="100" Display="Dynamic" ErrorMessage="税率须在 0 到 100 之间！" /></td></tr></tbody>
            <tbody id="TbodyFixMoney" runat="server"><tr><td>运费：</td><td><asp:TextBox ID="TxtFixMoney" runat="server" Columns="8" />元
                <asp:CompareValidator ID="ValcFixMoney" runat="server" ControlToValidate="TxtFixMoney" Operator="DataTypeCheck" Type="Currency" Display="Dynamic" ErrorMessage="运费须为金额！" /></td></tr></tbody>
            <tr><td>默认送货方式：</td><td><asp:CheckBox ID="ChkIsDefault" runat="server" Text="是" /></td></tr>
        </table>
        <asp:Panel ID="PnlChargeType1" runat="server">
        <table>
            <tr><td>本地（商城所在省份）：</td><td><asp:TextBox ID="TxtCharge_Min1" runat="server" Columns="6" />元（首 <asp:TextBox ID="TxtWeight_Min1" runat="server" Columns="4" />千克），每增加 <asp:TextBox ID="TxtWeightPerUnit1" runat="server" Columns="4" />千克加 <asp:TextBox ID="TxtChargePerUnit1" runat="server" Columns="6" />元，最多 <asp:TextBox ID="TxtCharge_Max1" runat="server" Columns="6" />元</td></tr>
            <tr><td>指定地区：<asp:TextBox ID="TxtarrArea" runat="server" ReadOnly="true" /><asp:HiddenField ID="HdnArrArea" runat="server" /></td><td><asp:TextBox ID="TxtCharge_Min2" runat="server" Columns="6" />元（首 <asp:TextBox ID="TxtWeight_Min2" runat="server" Columns="4" />千克），每增加 <asp:TextBox ID="TxtWeightPerUnit2" runat="server" Columns="4" />千克加 <asp:TextBox ID="TxtChargePerUnit2" runat="server" Columns="6" />元，最多 <asp:TextBox ID="TxtCharge_Max2" runat="server" Columns="6" />元</td></tr>
            <tr><td>其他地区：</td><td><asp:TextBox ID="TxtCharge_Min3" runat="server" Columns="6" />元（首 <asp:TextBox ID="TxtWeight_Min3" runat="server" Columns="4" />千克），每增加 <asp:TextBox ID="TxtWeightPerUnit3" runat="server" Columns="4" />千克加 <asp:TextBox ID="TxtChargePerUnit3" runat="server" Columns="6" />元，最多 <asp:TextBox ID="TxtCharge_Max3" runat="server" Columns="6" />元</td></tr>
        </table>
        <asp:Panel ID="PnlAddCharge" runat="server" Visible="false">
            <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
                <pe:ExtendedGridView ID="GdvAreaType4" runat="server" AutoGenerateColumns="false" DataKeyNames="Id" EmptyDataText="没有按省份设置的运费。" OnRowCommand="GdvAreaType4_RowCommand">
                    <Columns>
                        <asp:BoundField DataField="ArrArea" HeaderText="省份" />
                        <asp:BoundField DataField="ChargeMin" HeaderText="首重运费" DataFormatString="{0:0.00}" />
                        <asp:BoundField DataField="WeightMin" HeaderText="首重（千克）" />
                        <asp:BoundField DataField="WeightPerUnit" HeaderText="续重（千克）" />
                        <asp:BoundField DataField="ChargePerUnit" HeaderText="续重运费" DataFormatString="{0:0.00}" />
                        <asp:BoundField DataField="ChargeMax" HeaderText="最高运费" DataFormatString="{0:0.00}" />
                        <asp:TemplateField HeaderText="操作"><ItemTemplate>
                            <a href="#" onclick='<%# "window.open(\'DeliverCharge.aspx?Action=Modify&Id=" + Eval("Id") + "\',\'window\',\'height=380, width=640\');return false;" %>'>修改</a>
                            <asp:LinkButton ID="LbtnDelete" runat="server" CommandName="Del" CommandArgument='<%# Eval("Id") %>' OnClientClick="return confirm('确定要删除吗？');">删除</asp:LinkButton>
                        </ItemTemplate></asp:TemplateField>
                    </Columns>
                </pe:ExtendedGridView>
                <asp:Label ID="LblChargeMsg1" runat="server" Text="还没有按省份设置运费的省份：" /><asp:Label ID="LblChargeMsg2" runat="server" />
            </ContentTemplate></asp:UpdatePanel>
            <asp:UpdatePanel ID="Upnl" runat="server"><ContentTemplate>
                <asp:Button ID="BtnAddAreaType4" runat="server" Text="按省份添加运费" CausesValidation="false" OnClick="BtnAddAreaType4_Click" />
            </ContentTemplate></asp:UpdatePanel>
        </asp:Panel>
        <table>
            <tr><td>国外：</td><td><asp:TextBox ID="TxtCharge_Min5" runat="server" Columns="6" />元（首 <asp:TextBox ID="TxtWeight_Min5" runat="server" Columns="4" />千克），每增加 <asp:TextBox ID="TxtWeightPerUnit5" runat="server" Columns="4" />千克加 <asp:TextBox ID="TxtChargePerUnit5" runat="server" Columns="6" />元，最多 <asp:TextBox ID="TxtCharge_Max5" runat="server" Columns="6" />元</td></tr>
        </table>
        </asp:Panel>
        <asp:Panel ID="PnlChargeType2" runat="server">
            最低运费 <asp:TextBox ID="TxtCharge_Min" runat="server" Columns="6" />元，运费为订单金额的 <asp:TextBox ID="TxtCharge_Percent" runat="server" Columns="4" />%
            <asp:CompareValidator ID="ValcChargePercent" runat="server" ControlToValidate="TxtCharge_Percent" Operator="DataTypeCheck" Type="Integer" Display="Dynamic" ErrorMessage="百分比须为整数！" />，
            最高运费 <asp:TextBox ID="TxtCharge_Max" runat="server" Columns="6" />元
        </asp:Panel>
        <asp:Panel ID="PnlReleaseCharge" runat="server">
            运费减免：<asp:RadioButtonList ID="RadlReleaseType" runat="server" RepeatLayout="Flow">
                <asp:ListItem Value="0" Selected="True">不减免</asp:ListItem><asp:ListItem Value="1">条件一</asp:ListItem><asp:ListItem Value="2">条件二</asp:ListItem>
                <asp:ListItem Value="3">条件三</asp:ListItem></asp:RadioButtonList><br />
            条件一：订单金额满 <asp:TextBox ID="TxtMinMoney1" runat="server" Columns="8" />元，减免运费 <asp:TextBox ID="TxtReleaseCharge" runat="server" Columns="6" />元<br />
            条件二：订单金额满 <asp:TextBox ID="TxtMinMoney2" runat="server" Columns="8" />元，最多收取运费 <asp:TextBox ID="TxtMaxCharge" runat="server" Columns="6" />元<br />
            条件三：订单金额满 <asp:TextBox ID="TxtMinMoney3" runat="server" Columns="8" />元，免运费
        </asp:Panel>
        <p><pec:ExtendedButton ID="BtnSave" runat="server" Text="保存" OnClick="BtnSave_Click" /></p>
    </form>
</body>
</html>
