<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.User.Shop.NavProduct" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <pe:AlternateLiteral ID="AlternateLiteral1" runat="server" Text="添加商品：先选栏目和模型" />
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <p><asp:Localize ID="Localize1" runat="server" Text="栏目：" />
                    <asp:DropDownList ID="DropShopNodeList" runat="server" DataTextField="NodeName" DataValueField="NodeId" AutoPostBack="true" OnSelectedIndexChanged="DropShopNodeList_SelectedIndexChanged" />
                    <asp:Localize ID="Localize2" runat="server" Text="模型：" />
                    <asp:DropDownList ID="DropModelList" runat="server" DataTextField="ModelName" DataValueField="ModelId" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
        <p><asp:Button ID="BtnSelectNode" runat="server" Text="下一步" OnClick="BtnSelectNode_Click" /></p>
        <asp:HiddenField ID="HdnNodeId" runat="server" />
        <asp:HiddenField ID="HdnModelId" runat="server" />
    </form>
</body>
</html>
