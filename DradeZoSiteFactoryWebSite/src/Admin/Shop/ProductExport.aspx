<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.ProductExport" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>导出商品</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <p>文件格式：<asp:DropDownList ID="dropFileType" runat="server">
                <asp:ListItem Value="0">CSV</asp:ListItem><asp:ListItem Value="1">Excel</asp:ListItem><asp:ListItem Value="2">淘宝助理</asp:ListItem>
                <asp:ListItem Value="3">拍拍助理</asp:ListItem><asp:ListItem Value="4">有啊助理</asp:ListItem>
            </asp:DropDownList></p>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <p>栏目：<asp:DropDownList ID="DropShopNodeList" runat="server" AutoPostBack="true" DataTextField="NodeName" DataValueField="NodeId"
                        OnSelectedIndexChanged="DropShopNodeList_SelectedIndexChanged" />
                    模型：<asp:DropDownList ID="DropModelList" runat="server" DataTextField="ModelName" DataValueField="ModelId" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
        <p><pe:OneClickButton ID="BtnProductExport" runat="server" Text="导出" OnClick="BtnProductExport_Click" /></p>
    </form>
</body>
</html>
