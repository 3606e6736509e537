<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.Present" %>
<%@ Register TagPrefix="uc" TagName="ProductNumBuilder" Src="~/Controls/Shop/ProductNumBuilder.ascx" %>
<%@ Register TagPrefix="uc" TagName="ProductUnitPicker" Src="~/Controls/Shop/ProductUnitPicker.ascx" %>
<%@ Register TagPrefix="uc" TagName="PresentPic" Src="~/Controls/Shop/PresentPic.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>促销商品添加/修改</title>
    <script type="text/javascript">
        function SetDownload() { var tb = document.getElementById('tbDownload'); tb.style.display = document.getElementById('ChklCharacter_2').checked ? '' : 'none'; }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <h3><%= m_TypeName %></h3>
        <table>
            <tr><td><%= m_TypeName %>名称：</td><td <%= ColspanControl %>><asp:TextBox ID="TxtProductName" runat="server" MaxLength="255" Columns="50" />
                <pe:RequiredFieldValidator ID="ValrUnit" runat="server" ControlToValidate="TxtProductName" Display="Dynamic" /></td></tr>
            <tr><td>商品性质：</td><td><asp:CheckBoxList ID="ChklCharacter" runat="server" RepeatDirection="Horizontal">
                <asp:ListItem Value="1" Selected="True">实物</asp:ListItem><asp:ListItem Value="2">服务</asp:ListItem><asp:ListItem Value="4">下载</asp:ListItem>
                <asp:ListItem Value="8">点卡</asp:ListItem></asp:CheckBoxList></td></tr>
            <tr id="TdCreditProductProperty" runat="server"><td>积分商品属性：</td><td><asp:CheckBoxList ID="ChklCreditProductProperty" runat="server" RepeatDirection="Horizontal" /></td></tr>
            <tr><td>编号：</td><td><uc:ProductNumBuilder ID="ProductNumPick" runat="server" /></td></tr>
            <tr><td>市场价：</td><td><asp:TextBox ID="TxtPrice_Market" runat="server" Text="0.00" />元
                <pe:RegexValidator ID="VpnumPrice_Market" runat="server" ControlToValidate="TxtPrice_Market" ValidateType="Money" Display="Dynamic" ErrorMessage="市场价格式不正确！" /></td></tr>
            <tr id="TdPrice" runat="server"><td>当前零售价：</td><td><asp:TextBox ID="TxtPrice" runat="server" Text="0.00" />元
                <pe:RegexValidator ID="VpnumPrice" runat="server" ControlToValidate="TxtPrice" ValidateType="Money" Display="Dynamic" ErrorMessage="零售价格式不正确！" /></td></tr>
            <tr id="TdNeedCredits" runat="server"><td>换购积分：</td><td><asp:TextBox ID="TxtNeedCredits" runat="server" />
                <pe:RequiredFieldValidator ID="ValrNeedCredits" runat="server" ControlToValidate="TxtNeedCredits" Display="Dynamic" ErrorMessage="换购积分不能为空！" />
                <pe:RegexValidator ID="VpnumCredits" runat="server" ControlToValidate="TxtNeedCredits" ValidateType="Number" Display="Dynamic" ErrorMessage="换购积分须为整数！" /></td></tr>
            <tr><td>单位：</td><td><uc:ProductUnitPicker ID="ProductUnit1" runat="server" /></td></tr>
            <tr><td>库存：</td><td><asp:TextBox ID="TxtStocks" runat="server" Text="0" />
                <asp:CompareValidator ID="ValcStocks" runat="server" ControlToValidate="TxtStocks" Operator="DataTypeCheck" Type="Integer" Display="Dynamic" ErrorMessage="库存须为整数！" />
                <asp:RadioButtonList ID="RadlStocksProject" runat="server" RepeatDirection="Horizontal">
                    <asp:ListItem Value="0" Selected="True">实际库存</asp:ListItem><asp:ListItem Value="1">预订库存</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><td>库存报警下限：</td><td><asp:TextBox ID="TxtAlarmNum" runat="server" Text="0" />
                <asp:CompareValidator ID="ValcAlarmNum" runat="server" ControlToValidate="TxtAlarmNum" Operator="DataTypeCheck" Type="Integer" Display="Dynamic" ErrorMessage="报警下限须为整数！" /></td></tr>
            <tr><td>重量：</td><td><asp:TextBox ID="TxtWeight" runat="server" Text="0" />千克
                <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="TxtWeight" Operator="DataTypeCheck" Type="Double" Display="Dynamic" ErrorMessage="重量须为数字！" /></td></tr>
            <tr><td>服务期限：</td><td><asp:TextBox ID="TxtServiceTerm" runat="server" Text="0" />
                <asp:DropDownList ID="DropServiceTermUnit" runat="server"><asp:ListItem Value="0">年</asp:ListItem><asp:ListItem Value="1">月</asp:ListItem><asp:ListItem Value="2">天</asp:ListItem></asp:DropDownList>
                <asp:CompareValidator ID="ValcServiceTerm" runat="server" ControlToValidate="TxtServiceTerm" Operator="DataTypeCheck" Type="Integer" Display="Dynamic" ErrorMessage="服务期限须为整数！" /></td></tr>
            <tbody id="tbDownload" runat="server" style="display:none">
                <tr><td>下载地址：</td><td><asp:TextBox ID="TxtDownloadUrl" runat="server" MaxLength="255" Columns="50" /></td></tr>
                <tr><td>备注：</td><td><asp:TextBox ID="TxtRemark" runat="server" TextMode="MultiLine" Columns="50" /></td></tr>
            </tbody>
            <tr><td>简介：</td><td><asp:TextBox ID="TxtPresentIntro" runat="server" TextMode="MultiLine" Columns="50" Rows="3" />
                <asp:CustomValidator ID="ValxPresenttIntro" runat="server" Display="Dynamic" /></td></tr>
            <tr><td>说明：</td><td><pe:PEeditor ID="PresentExplain" runat="server" /></td></tr>
            <tr><td>图片：</td><td><uc:PresentPic ID="PresentPic1" runat="server" /></td></tr>
        </table>
        <asp:HiddenField ID="HdnAction" runat="server" />
        <asp:HiddenField ID="HdnPresentNum" runat="server" />
        <asp:HiddenField ID="HdnPresentType" runat="server" />
        <asp:HiddenField ID="HdnTypeName" runat="server" />
        <p><pec:ExtendedButton ID="BtnSave" runat="server" Text="保存" OnClick="BtnSave_Click" /></p>
    </form>
</body>
</html>
