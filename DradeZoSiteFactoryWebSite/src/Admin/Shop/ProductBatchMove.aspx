<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.ProductBatchMove" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>批量移动商品</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <p>商品ID：<asp:TextBox ID="TxtGeneralId" runat="server" /></p>
        <p>目标栏目：<asp:ListBox ID="LstNode" runat="server" Rows="10" DataTextField="NodeName" DataValueField="NodeId" />
            <pe:RequiredFieldValidator ID="ValrLstNode" runat="server" ControlToValidate="LstNode" ErrorMessage="请选择目标栏目！" Display="Dynamic" /></p>
        <p><asp:Button ID="EBtnBacthMove" runat="server" Text="执行批处理" OnClick="EBtnBacthMove_Click" />
            <asp:Button ID="BtnCancel" runat="server" Text="取消" CausesValidation="false" OnClick="BtnCancel_Click" /></p>
    </form>
</body>
</html>
