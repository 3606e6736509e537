<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.OutOfStockLogs" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>缺货登记</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Localize ID="Localize7" runat="server" Text="缺货登记" /></h3>
        <table>
            <tr><td><asp:Localize ID="Localize1" runat="server" Text="商品名称：" /></td><td><asp:HyperLink ID="HyperLinkProductName" runat="server" /></td></tr>
            <tr><td><asp:Localize ID="Localize2" runat="server" Text="Email：" /></td>
                <td><asp:TextBox ID="TxtEmail" runat="server" />
                    <asp:RequiredFieldValidator ID="reqEmail" runat="server" ControlToValidate="TxtEmail" Display="Dynamic" ErrorMessage="Email不能为空！" EnableClientScript="false" />
                    <asp:RegularExpressionValidator ID="RegEmail" runat="server" ControlToValidate="TxtEmail" Display="Dynamic" ErrorMessage="Email格式不正确！"
                        ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" EnableClientScript="false" /></td></tr>
            <tr><td><asp:Localize ID="Localize3" runat="server" Text="手机：" /></td>
                <td><asp:TextBox ID="TxtMobile" runat="server" />
                    <asp:RegularExpressionValidator ID="RegMobile" runat="server" ControlToValidate="TxtMobile" Display="Dynamic" ErrorMessage="手机号码不正确！"
                        ValidationExpression="\d{11}" EnableClientScript="false" /></td></tr>
            <tr><td><asp:Localize ID="Localize4" runat="server" Text="订购数量：" /></td>
                <td><asp:TextBox ID="txtNum" runat="server" Text="1" />
                    <asp:RangeValidator ID="rangNum" runat="server" ControlToValidate="txtNum" Type="Integer" MinimumValue="1" MaximumValue="999999" Display="Dynamic"
                        ErrorMessage="订购数量必须是正整数！" EnableClientScript="false" /></td></tr>
            <tr><td><asp:Localize ID="Localize5" runat="server" Text="验证码：" /></td>
                <td><asp:TextBox ID="TxtValidateCode" runat="server" MaxLength="6" /><pe:ValidateCode ID="VcodeLogin" runat="server" /></td></tr>
        </table>
        <p><asp:Localize ID="Localize6" runat="server" Text="商品到货后我们会通知您。" /></p>
        <asp:Button ID="btnOutOfStockLog" runat="server" Text="登记" OnClick="btnOutOfStockLog_Click" />
    </form>
</body>
</html>
