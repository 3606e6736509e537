<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Shop.ShowDeliverItemDetails" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>发退货明细</title>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <pe:ExtendedGridView ID="EgvDeliverItemDetails" runat="server" AutoGenerateColumns="false" EmptyDataText="此订单没有发退货记录！"
            OnRowDataBound="EgvDeliverItemDetails_RowDataBound">
            <Columns>
                <asp:BoundField DataField="DeliverItemDetailsID" HeaderText="序号" />
                <asp:HyperLinkField DataTextField="DeliverID" HeaderText="发退货记录" DataNavigateUrlFields="DeliverID" DataNavigateUrlFormatString="DeliverItemDetail.aspx?DeliverItemID={0}" />
                <asp:TemplateField HeaderText="日期"><ItemTemplate><asp:Label ID="LabSendTime" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="商品名称"><ItemTemplate><asp:Label ID="LabProductName" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="Property" HeaderText="属性" />
                <asp:TemplateField HeaderText="数量"><ItemTemplate><asp:Label ID="LabProductNum" runat="server" Text='<%# Eval("ProductNum") %>' /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="类型"><ItemTemplate><asp:Label ID="LabType" runat="server" /></ItemTemplate></asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <p><asp:Button ID="BtnReturn" runat="server" Text="返回" OnClick="BtnReturn_Click" /></p>
    </form>
</body>
</html>
