<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.PaymentTypeUI" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>付款方式</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <h3><asp:Label ID="LblTitle" runat="server" Text="添加付款方式" /></h3>
        <p>付款方式名称：<asp:TextBox ID="TxtTypeName" runat="server" MaxLength="50" />
            <pe:RequiredFieldValidator ID="ValrTypeName" runat="server" ControlToValidate="TxtTypeName" Display="Dynamic" ErrorMessage="付款方式名称不能为空！" EnableClientScript="false" /></p>
        <p>说明：<asp:TextBox ID="TxtIntro" runat="server" TextMode="MultiLine" /></p>
        <p>类别：<asp:DropDownList ID="DropCategory" runat="server"><asp:ListItem Value="0">普通付款方式</asp:ListItem><asp:ListItem Value="1">在线支付</asp:ListItem></asp:DropDownList></p>
        <p>折扣率：<asp:TextBox ID="TxtDiscount" runat="server" Text="100" />%
            <asp:RangeValidator ID="ValrDiscount" runat="server" ControlToValidate="TxtDiscount" Type="Double" MinimumValue="0" MaximumValue="100" Display="Dynamic" ErrorMessage="折扣率须在 0 到 100 之间！" EnableClientScript="false" /></p>
        <p><asp:CheckBox ID="ChkIsDefault" runat="server" Text="设为默认付款方式" /></p>
        <p><pec:ExtendedButton ID="BtnSave" runat="server" Text="保存" OnClick="BtnSave_Click" /></p>
    </form>
</body>
</html>
