<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.ShowOrder" %>
<asp:GridView ID="GdvOrderItem" runat="server" AutoGenerateColumns="false" ShowFooter="true" EmptyDataText="订单中还没有商品！" OnRowDataBound="GdvOrderItem_RowDataBound" Width="100%">
    <Columns>
        <asp:BoundField DataField="ProductName" HeaderText="商品名称" />
        <asp:BoundField DataField="Property" HeaderText="属性" />
        <asp:BoundField DataField="Unit" HeaderText="单位" />
        <asp:BoundField DataField="Amount" HeaderText="数量" />
        <asp:BoundField DataField="PriceMarket" HeaderText="市场价" DataFormatString="{0:N2}" />
        <asp:BoundField DataField="Price" HeaderText="单价" DataFormatString="{0:N2}" />
        <asp:BoundField DataField="TruePrice" HeaderText="实价" DataFormatString="{0:N2}" />
        <asp:BoundField DataField="SubTotal" HeaderText="小计" DataFormatString="{0:N2}" />
        <asp:BoundField DataField="Remark" HeaderText="备注" />
    </Columns>
</asp:GridView>
<asp:PlaceHolder ID="PhHistory" runat="server">
    <h4>订单操作记录</h4>
    <asp:GridView ID="GdvHistory" runat="server" AutoGenerateColumns="false" EmptyDataText="没有操作记录！" Width="100%">
        <Columns>
            <asp:BoundField DataField="ActionTime" HeaderText="时间" DataFormatString="{0:yyyy-MM-dd HH:mm:ss}" />
            <asp:BoundField DataField="ActionName" HeaderText="操作" />
            <asp:BoundField DataField="UserName" HeaderText="操作者" />
            <asp:BoundField DataField="UserIP" HeaderText="IP" />
            <asp:BoundField DataField="Remark" HeaderText="备注" />
        </Columns>
    </asp:GridView>
</asp:PlaceHolder>
