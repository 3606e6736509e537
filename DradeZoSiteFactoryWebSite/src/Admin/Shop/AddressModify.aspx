<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.AddressModify" %>
<%@ Register TagPrefix="uc" TagName="AddressPicker" Src="~/Controls/Shop/AddressPicker.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>修改收货地址</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <table>
            <tr><td>会员名：</td><td><asp:Label ID="LblUserName" runat="server" /></td></tr>
            <tr><td>收货人：</td><td><asp:TextBox ID="TxtConsigneeName" runat="server" MaxLength="50" />
                <pe:RequiredFieldValidator ID="ValrContacterName" runat="server" ControlToValidate="TxtConsigneeName" Display="Dynamic" ErrorMessage="请填写收货人！" /></td></tr>
            <tr><td>收货地址：</td><td><uc:AddressPicker ID="AddressPick" runat="server" /></td></tr>
            <tr><td>邮政编码：</td><td><asp:TextBox ID="TxtZipCode" runat="server" MaxLength="10" />
                <pe:RequiredFieldValidator ID="ValrZipCode" runat="server" ControlToValidate="TxtZipCode" Display="Dynamic" ErrorMessage="请填写邮政编码！" />
                <pe:RegexValidator ID="VzipZipCode" runat="server" ControlToValidate="TxtZipCode" ValidateType="ZipCode" Display="Dynamic" ErrorMessage="邮政编码不正确！" /></td></tr>
            <tr><td>电话：</td><td><asp:TextBox ID="TxtPhone" runat="server" MaxLength="50" />
                <pe:RegexValidator ID="VtelPhone" runat="server" ControlToValidate="TxtPhone" ValidateType="Telephone" Display="Dynamic" ErrorMessage="电话号码不正确！" />
                <asp:CustomValidator ID="ValxPhone" runat="server" Display="Dynamic" ErrorMessage="电话与手机至少填写一个！" OnServerValidate="ValxPhone_ServerValidate" ValidateEmptyText="true" /></td></tr>
            <tr><td>手机：</td><td><asp:TextBox ID="TxtMobile" runat="server" MaxLength="50" />
                <pe:RegexValidator ID="VmblMobile" runat="server" ControlToValidate="TxtMobile" ValidateType="Mobile" Display="Dynamic" ErrorMessage="手机号码不正确！" /></td></tr>
        </table>
        <p><asp:Button ID="BtnSave" runat="server" Text="保存修改" OnClick="BtnSave_Click" /></p>
    </form>
</body>
</html>
