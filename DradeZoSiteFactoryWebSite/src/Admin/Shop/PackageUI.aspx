<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.PackageUI" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>包装</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <h3><asp:Label ID="LblTitle" runat="server" Text="添加包装" /></h3>
        <p>包装名称：<asp:TextBox ID="TxtPackageName" runat="server" MaxLength="50" />
            <pe:RequiredFieldValidator ID="ValrName" runat="server" ControlToValidate="TxtPackageName" Display="Dynamic" ErrorMessage="包装名称不能为空！" EnableClientScript="false" /></p>
        <p>包装重量：<asp:TextBox ID="TxtPackageWeight" runat="server" />
            <pe:RequiredFieldValidator ID="ValrPackageWeight" runat="server" ControlToValidate="TxtPackageWeight" Display="Dynamic" ErrorMessage="包装重量不能为空！" EnableClientScript="false" />
            <asp:CompareValidator ID="ValcWeight" runat="server" ControlToValidate="TxtPackageWeight" Type="Double" Operator="DataTypeCheck" Display="Dynamic" ErrorMessage="包装重量须为数字！" EnableClientScript="false" /></p>
        <p>内含物重量：<asp:TextBox ID="TxtGoodsWeightMin" runat="server" />
            <pe:RequiredFieldValidator ID="ValrMin" runat="server" ControlToValidate="TxtGoodsWeightMin" Display="Dynamic" ErrorMessage="内含物重量下限不能为空！" EnableClientScript="false" />
            <asp:CompareValidator ID="ValcMin" runat="server" ControlToValidate="TxtGoodsWeightMin" Type="Double" Operator="DataTypeCheck" Display="Dynamic" ErrorMessage="内含物重量下限须为数字！" EnableClientScript="false" />
            至 <asp:TextBox ID="TxtGoodsWeightMax" runat="server" />
            <pe:RequiredFieldValidator ID="ValrMax" runat="server" ControlToValidate="TxtGoodsWeightMax" Display="Dynamic" ErrorMessage="内含物重量上限不能为空！" EnableClientScript="false" />
            <asp:CompareValidator ID="ValcGoodsWeight" runat="server" ControlToValidate="TxtGoodsWeightMax" ControlToCompare="TxtGoodsWeightMin" Type="Double" Operator="GreaterThanEqual" Display="Dynamic" ErrorMessage="内含物重量上限不能小于下限！" EnableClientScript="false" /></p>
        <asp:HiddenField ID="HdnPackageId" runat="server" />
        <asp:HiddenField ID="HdnAction" runat="server" />
        <p><pec:ExtendedButton ID="BtnSave" runat="server" Text="保存" OnClick="BtnSave_Click" /></p>
    </form>
</body>
</html>
