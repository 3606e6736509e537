<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.Coupon" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>优惠券规则</title>
    <script type="text/javascript">
        // 选择的ID写入隐藏域 ids（以逗号分隔），"名称$$$ID" 写入隐藏域 all，并列在列表框 list 中
        function AddToList(list, ids, all, kind) {
            var value = prompt('请输入' + kind + 'ID，多个以逗号分隔：', '');
            if (!value) return;
            var arr = value.split(',');
            for (var i = 0; i < arr.length; i++) {
                var id = arr[i].replace(/\s/g, '');
                if (!/^\d+$/.test(id) || (',' + document.getElementById(ids).value + ',').indexOf(',' + id + ',') >= 0) continue;
                document.getElementById(ids).value += (document.getElementById(ids).value ? ',' : '') + id;
                document.getElementById(all).value += (document.getElementById(all).value ? ',' : '') + kind + id + '$$$' + id;
                document.getElementById(list).options.add(new Option(kind + id, id));
            }
        }
        function SelectModel() { AddToList('LstSelectedProduct', 'HdnSelecedtProduct', 'HdnAllValue', '模型'); }
        function SelectProductToList() { AddToList('LstSelectedProduct', 'HdnSelecedtProduct', 'HdnAllValue', '商品'); }
        function SelectModel2() { AddToList('LstLimit', 'HdnLimit', 'HdnLimitAllValue', '模型'); }
        function SelectProductToList2() { AddToList('LstLimit', 'HdnLimit', 'HdnLimitAllValue', '商品'); }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <h3><asp:Label ID="LblTitle" runat="server" Text="添加优惠券规则" /></h3>
        <table>
            <tr><td>优惠券名称：</td><td><asp:TextBox ID="TxtCouponName" runat="server" MaxLength="50" />
                <pe:RequiredFieldValidator ID="ValrCouponName" runat="server" ControlToValidate="TxtCouponName" Display="Dynamic" ErrorMessage="优惠券名称不能为空！" /></td></tr>
            <tr><td>号码格式：</td><td><asp:TextBox ID="TxtCouponNumPattern" runat="server" MaxLength="50" Text="PE-########" />（# 随机数字，? 随机字母，* 随机数字或字母）
                <pe:RequiredFieldValidator ID="ValrCouponNumPattern" runat="server" ControlToValidate="TxtCouponNumPattern" Display="Dynamic" ErrorMessage="号码格式不能为空！" />
                <asp:RegularExpressionValidator ID="Vale" runat="server" ControlToValidate="TxtCouponNumPattern" Display="Dynamic" ValidationExpression=".*[#?*].*" ErrorMessage="号码格式中至少要有一个 #、? 或 *！" /></td></tr>
            <tr><td>面值：</td><td><asp:TextBox ID="TxtMoney" runat="server" />元
                <pe:RequiredFieldValidator ID="ValrMoney" runat="server" ControlToValidate="TxtMoney" Display="Dynamic" ErrorMessage="面值不能为空！" />
                <pe:RegexValidator ID="VmoneyMoney" runat="server" ControlToValidate="TxtMoney" Display="Dynamic" ValidateType="Money" ErrorMessage="面值格式不正确！" /></td></tr>
            <tr><td>状态：</td><td><asp:RadioButtonList ID="RadlState" runat="server" RepeatDirection="Horizontal">
                <asp:ListItem Value="1" Selected="True">启用</asp:ListItem><asp:ListItem Value="0">禁用</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><td>可使用的会员组：</td><td><asp:CheckBoxList ID="ChklUserGroup" runat="server" RepeatDirection="Horizontal" /></td></tr>
            <tr><td>发放日期：</td><td><pe:DatePicker ID="DpkBeginDate" runat="server" />
                <pe:RegexValidator ID="VdateBeginDate" runat="server" ControlToValidate="DpkBeginDate" Display="Dynamic" ValidateType="Date" ErrorMessage="日期格式不正确！" />
                至 <pe:DatePicker ID="DpkEndDate" runat="server" />
                <pe:RegexValidator ID="VdateEndDate" runat="server" ControlToValidate="DpkEndDate" Display="Dynamic" ValidateType="Date" ErrorMessage="日期格式不正确！" />
                <asp:CompareValidator ID="CompareValidator2" runat="server" ControlToValidate="DpkEndDate" ControlToCompare="DpkBeginDate" Operator="GreaterThanEqual" Type="Date" Display="Dynamic" ErrorMessage="发放结束日期不能早于开始日期！" /></td></tr>
            <tr><td>生成方式：</td><td><asp:RadioButtonList ID="RadlCouponCreateType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="RadlCouponCreateType_SelectedIndexChanged">
                    <asp:ListItem Value="0" Selected="True">不生成优惠券</asp:ListItem><asp:ListItem Value="1">为指定模型的商品生成</asp:ListItem>
                    <asp:ListItem Value="2">为指定商品生成</asp:ListItem><asp:ListItem Value="3">为金额满足的订单生成</asp:ListItem>
                    <asp:ListItem Value="4">同时生成所有优惠券</asp:ListItem></asp:RadioButtonList>
                <asp:PlaceHolder ID="PlhSelectProduct" runat="server" Visible="false">
                    <asp:Label ID="LblSelectProductTitle" runat="server" />
                    <asp:PlaceHolder ID="PlhList" runat="server">
                        <asp:ListBox ID="LstSelectedProduct" runat="server" DataTextField="Value" DataValueField="Key" Rows="5" />
                        <asp:CustomValidator ID="ValxSelectedProduct" runat="server" Display="Dynamic" />
                        <asp:CustomValidator ID="ValxSelectedModel" runat="server" Display="Dynamic" />
                        <asp:HiddenField ID="HdnSelecedtProduct" runat="server" />
                        <asp:HiddenField ID="HdnAllValue" runat="server" />
                        <asp:Button ID="BtnSelectProduct" runat="server" Text="选择" CausesValidation="false" />
                    </asp:PlaceHolder>
                    <asp:TextBox ID="TxtOrderMoney" runat="server" Visible="false" />
                </asp:PlaceHolder></td></tr>
            <tr id="couponNum" runat="server" visible="false"><td>生成数量：</td><td><asp:TextBox ID="TxtCouponNum" runat="server" Text="10" />张
                <pe:RequiredFieldValidator ID="ValrCouponNum" runat="server" ControlToValidate="TxtCouponNum" Display="Dynamic" ErrorMessage="生成数量不能为空！" />
                <asp:RangeValidator ID="rangCouponNum" runat="server" ControlToValidate="TxtCouponNum" Type="Integer" MinimumValue="1" MaximumValue="10000" Display="Dynamic" ErrorMessage="生成数量在 1 到 10000 之间！" /></td></tr>
            <tr><td>每张可使用次数：</td><td><asp:TextBox ID="TxtLimitNum" runat="server" Text="1" />
                <pe:RequiredFieldValidator ID="ValrLimitNum" runat="server" ControlToValidate="TxtLimitNum" Display="Dynamic" ErrorMessage="可使用次数不能为空！" />
                <asp:RegularExpressionValidator ID="ValeLimitNum" runat="server" ControlToValidate="TxtLimitNum" ValidationExpression="\d+" Display="Dynamic" ErrorMessage="可使用次数须为整数！" /></td></tr>
            <tr><td>使用日期：</td><td><pe:DatePicker ID="DpkUseBeginDate" runat="server" />
                <pe:RegexValidator ID="VdateUseBeginDate" runat="server" ControlToValidate="DpkUseBeginDate" Display="Dynamic" ValidateType="Date" ErrorMessage="日期格式不正确！" />
                至 <pe:DatePicker ID="DpkUseEndDate" runat="server" />
                <pe:RegexValidator ID="VdateUseEndDate" runat="server" ControlToValidate="DpkUseEndDate" Display="Dynamic" ValidateType="Date" ErrorMessage="日期格式不正确！" />
                <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="DpkUseEndDate" ControlToCompare="DpkUseBeginDate" Operator="GreaterThanEqual" Type="Date" Display="Dynamic" ErrorMessage="使用结束日期不能早于开始日期！" /></td></tr>
            <tr><td>使用范围：</td><td><asp:RadioButtonList ID="RadlProductLimit" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="RadlProductLimit_SelectedIndexChanged">
                    <asp:ListItem Value="0" Selected="True">所有商品</asp:ListItem><asp:ListItem Value="1">指定模型的商品</asp:ListItem><asp:ListItem Value="2">指定商品</asp:ListItem></asp:RadioButtonList>
                <asp:PlaceHolder ID="PlhProductLimit" runat="server" Visible="false">
                    <asp:Label ID="LblProductLimitTitle" runat="server" />
                    <asp:ListBox ID="LstLimit" runat="server" DataTextField="Value" DataValueField="Key" Rows="5" />
                    <asp:CustomValidator ID="ValcLimitProduct" runat="server" Display="Dynamic" />
                    <asp:CustomValidator ID="ValcLimitModel" runat="server" Display="Dynamic" />
                    <asp:HiddenField ID="HdnLimit" runat="server" />
                    <asp:HiddenField ID="HdnLimitAllValue" runat="server" />
                    <asp:Button ID="BtnLimit" runat="server" Text="选择" CausesValidation="false" />
                </asp:PlaceHolder></td></tr>
            <tr><td>订单金额满：</td><td><asp:TextBox ID="TxtOrderTotalMoney" runat="server" Text="0.00" />元才可使用
                <pe:RequiredFieldValidator ID="ValrOrderTotalMoney" runat="server" ControlToValidate="TxtOrderTotalMoney" Display="Dynamic" ErrorMessage="订单金额不能为空！" />
                <asp:RegularExpressionValidator ID="ValeOrderTotalMoney" runat="server" ControlToValidate="TxtOrderTotalMoney" ValidationExpression="\d+(\.\d{1,2})?" Display="Dynamic" ErrorMessage="订单金额格式不正确！" /></td></tr>
        </table>
        <asp:HiddenField ID="HdnCouponID" runat="server" />
        <p><asp:Button ID="BtnSave" runat="server" Text="保存" OnClick="BtnSave_Click" />
            <input type="button" value="返回" onclick="location.href='CouponManage.aspx'" /></p>
    </form>
</body>
</html>
