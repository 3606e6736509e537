<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.AddProductToNode" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>添加商品到其他栏目</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <p>商品ID：<asp:TextBox ID="TxtGeneralId" runat="server" ReadOnly="true" /></p>
        <p>目标栏目：<asp:ListBox ID="LstNode" runat="server" Rows="10" SelectionMode="Multiple" DataTextField="NodeName" DataValueField="NodeId" />
            <asp:RequiredFieldValidator ID="ValrLstNode" runat="server" ControlToValidate="LstNode" ErrorMessage="请选择目标栏目！" Display="Dynamic" EnableClientScript="false" /></p>
        <asp:HiddenField ID="HdnIds" runat="server" />
        <p><asp:Button ID="EBtnBacthSet" runat="server" Text="执行批处理" OnClick="EBtnBacthSet_Click" /></p>
    </form>
</body>
</html>
