<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.QuestionType" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>问题类型</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <h3><asp:Label ID="LblTitle" runat="server" Text="添加" />问题类型</h3>
        <p>问题类型名称：<asp:TextBox ID="TxtCategoryName" runat="server" MaxLength="50" />
            <pe:RequiredFieldValidator ID="ValrName" runat="server" ControlToValidate="TxtCategoryName" Display="Dynamic" ErrorMessage="问题类型名称不能为空！" /></p>
        <asp:HiddenField ID="HdnCategoryId" runat="server" />
        <p><asp:Button ID="BtnSave" runat="server" Text="保存" OnClick="BtnSave_Click" />
            <asp:Button ID="BtnCancel" runat="server" Text="取消" CausesValidation="false" OnClick="BtnCancel_Click" /></p>
    </form>
</body>
</html>
