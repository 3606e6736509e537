<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.PresentProjectUI" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>促销方案</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <h3><asp:Label ID="LblTitle" runat="server" Text="添加促销方案" /></h3>
        <p>方案名称：<asp:TextBox ID="TxtProjectName" runat="server" MaxLength="50" />
            <pe:RequiredFieldValidator ID="ValrProjectName" runat="server" ControlToValidate="TxtProjectName" Display="Dynamic" ErrorMessage="方案名称不能为空！" EnableClientScript="false" /></p>
        <p>有效期：<pe:DatePicker ID="DpkBeginDate" runat="server" /> 至 <pe:DatePicker ID="DpkEndDate" runat="server" />
            <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="DpkEndDate" ControlToCompare="DpkBeginDate" Type="Date" Operator="GreaterThanEqual" Display="Dynamic" ErrorMessage="结束日期不能早于开始日期！" EnableClientScript="false" /></p>
        <p>订单金额：<asp:TextBox ID="TxtMinMoney" runat="server" />
            <asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="TxtMinMoney" Type="Double" MinimumValue="0" MaximumValue="99999999" Display="Dynamic" ErrorMessage="订单金额须为数字！" EnableClientScript="false" />
            至 <asp:TextBox ID="TxtMaxMoney" runat="server" />
            <pe:RequiredFieldValidator ID="ValrMaxMoney" runat="server" ControlToValidate="TxtMaxMoney" Display="Dynamic" ErrorMessage="订单金额上限不能为空！" EnableClientScript="false" />
            <asp:CompareValidator ID="CompareValidator2" runat="server" ControlToValidate="TxtMaxMoney" ControlToCompare="TxtMinMoney" Type="Double" Operator="GreaterThanEqual" Display="Dynamic" ErrorMessage="订单金额上限不能小于下限！" EnableClientScript="false" />
            <asp:Label ID="LblMsg1" runat="server" /></p>
        <p><asp:CheckBox ID="ChkPresentContent1" runat="server" Text="换购" />：换购价 <asp:TextBox ID="TxtPrice" runat="server" /> 元，换购商品
            <asp:ListBox ID="LstPresent" runat="server" DataTextField="PresentName" DataValueField="PresentId" /><asp:HiddenField ID="HdnPresent" runat="server" />
            <input type="button" value="选择促销商品" onclick="window.open('PresentList.aspx?ReturnFunction=AddPresent', 'PresentList', 'width=640,height=480')" /></p>
        <script type="text/javascript">
            // 促销商品选择页（PresentList.aspx）选中的商品加入换购商品
            function AddPresent(name, id) {
                var hdn = document.getElementById('HdnPresent');
                if ((',' + hdn.value + ',').indexOf(',' + id + ',') >= 0) return;
                hdn.value += (hdn.value ? ',' : '') + id;
                document.getElementById('LstPresent').options.add(new Option(name, id));
            }
        </script>
        <p><asp:CheckBox ID="ChkPresentContent2" runat="server" Text="返还现金券" />：<asp:TextBox ID="TxtCash" runat="server" /> 元</p>
        <p><asp:CheckBox ID="ChkPresentContent3" runat="server" Text="赠送积分" />：<asp:TextBox ID="TxtPresentExp" runat="server" /> 分</p>
        <p><asp:CheckBox ID="ChkPresentContent4" runat="server" Text="赠送点券" />：<asp:TextBox ID="TxtPresentPoint" runat="server" /> <%= PointUnit %><%= PointName %></p>
        <p><asp:Label ID="LblMsg" runat="server" /></p>
        <p><pec:ExtendedButton ID="BtnSubmit" runat="server" Text="保存" OnClick="BtnSubmit_Click" />
            <pec:ExtendedButton ID="BtnReturn" runat="server" Text="返回" CausesValidation="false" OnClick="BtnRetrun_Click" /></p>
    </form>
</body>
</html>
