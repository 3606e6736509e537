<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.Couriers" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>快递公司</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <h3><asp:Label ID="LblTitle" runat="server" /></h3>
        <p>简称：<asp:TextBox ID="TxtShortName" runat="server" MaxLength="50" />
            <pe:RequiredFieldValidator ID="ValrTypeName" runat="server" ControlToValidate="TxtShortName" Display="Dynamic" ErrorMessage="快递公司简称不能为空！" EnableClientScript="false" /></p>
        <p>全称：<asp:TextBox ID="TxtFullName" runat="server" MaxLength="255" /></p>
        <p>地址：<asp:TextBox ID="TxtAddress" runat="server" MaxLength="255" /></p>
        <p>电话：<asp:TextBox ID="TxtPhone" runat="server" MaxLength="50" /></p>
        <p>联系人：<asp:TextBox ID="TxtContacter" runat="server" MaxLength="50" /></p>
        <p>快递单查询网址：<asp:TextBox ID="TxtSearchUrl" runat="server" MaxLength="255" /></p>
        <p><pec:ExtendedButton ID="BtnSave" runat="server" Text="保存" OnClick="BtnSave_Click" /></p>
    </form>
</body>
</html>
