<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Shop.AdvancedSearch" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>商品高级搜索</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:UpdatePanel ID="UpdataPanel1" runat="server">
            <ContentTemplate>
                <table>
                    <tr><td>商品类型：</td><td><asp:DropDownList ID="DropModel" runat="server" AutoPostBack="true" DataTextField="ModelName" DataValueField="ModelId"
                        OnSelectedIndexChanged="DropModel_SelectedIndexChanged" /></td></tr>
                    <tr><td>商品名称：</td><td><asp:TextBox ID="TxtProductName" runat="server" /></td></tr>
                    <tr><td>商品简介：</td><td><asp:TextBox ID="TxtProductintro" runat="server" /></td></tr>
                    <tr><td>商品说明：</td><td><asp:TextBox ID="TxtProductexplain" runat="server" /></td></tr>
                    <tr><td>厂商：</td><td><asp:TextBox ID="TxtProducername" runat="server" /></td></tr>
                    <tr><td>品牌：</td><td><asp:TextBox ID="TxtTrademarkname" runat="server" /></td></tr>
                    <tr><td>商品编号：</td><td><asp:TextBox ID="TxtProductNum" runat="server" /></td></tr>
                    <tr><td>价格：</td><td><asp:TextBox ID="TxtLowprice" runat="server" /> 至 <asp:TextBox ID="TxtHighprice" runat="server" /></td></tr>
                    <asp:Repeater ID="RptFields" runat="server" OnItemDataBound="RptFields_ItemDataBound">
                        <ItemTemplate><tr><td><asp:Literal ID="LitFieldItem" runat="server" /></td><td id="TdField" runat="server"></td></tr></ItemTemplate>
                    </asp:Repeater>
                </table>
            </ContentTemplate>
        </asp:UpdatePanel>
        <asp:ImageButton ID="IbtnSubmit" runat="server" AlternateText="搜索" OnClick="IbtnSubmit_Click" />
    </form>
</body>
</html>
