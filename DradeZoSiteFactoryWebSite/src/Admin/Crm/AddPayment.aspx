<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.AddPayment" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>添加客户支出</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <p>客户名称：<asp:TextBox ID="TxtClientName" runat="server" ReadOnly="true" /></p>
        <p>资金余额：<asp:TextBox ID="TxtBalance" runat="server" ReadOnly="true" /></p>
        <p>支出金额：<asp:TextBox ID="TxtMoney" runat="server" />元
            <pe:RequiredFieldValidator ID="ValrMoney" runat="server" ControlToValidate="TxtMoney" Display="Dynamic" ErrorMessage="支出金额不能为空！" />
            <pe:RegexValidator ID="VmoneyTxtMoney" runat="server" ControlToValidate="TxtMoney" ValidateType="Money" Display="Dynamic" ErrorMessage="请输入正确的金额！" /></p>
        <p>支出摘要：<asp:TextBox ID="TxtRemark" runat="server" Columns="50" />
            <pe:RequiredFieldValidator ID="ValrRemark" runat="server" ControlToValidate="TxtRemark" Display="Dynamic" ErrorMessage="支出摘要不能为空！" /></p>
        <p>内部记录：<br /><asp:TextBox ID="TxtMemo" runat="server" TextMode="MultiLine" Rows="3" Columns="60" /></p>
        <asp:HiddenField ID="HdnClientId" runat="server" />
        <p><asp:Button ID="TxtSave" runat="server" Text="保存" OnClick="TxtSave_Click" />
            <asp:Button ID="BtnCancel" runat="server" Text="取消" CausesValidation="false" OnClick="BtnCancel_Click" /></p>
    </form>
</body>
</html>
