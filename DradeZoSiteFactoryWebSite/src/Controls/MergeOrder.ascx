<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.MergeOrder" %>
<p>把订单 <asp:Label ID="LblSubordinateOrderNum" runat="server" /><asp:DropDownList ID="DropSubordinateOrder" runat="server" DataTextField="OrderNum" DataValueField="OrderId" /> 合并到：
    <asp:DropDownList ID="DropMainOrder" runat="server" DataTextField="OrderNum" DataValueField="OrderId" />
    <asp:Button ID="BtnMerge" runat="server" Text="合并订单" OnClick="BtnMerge_Click" OnClientClick="return confirm('合并后从订单将被删除，确定要合并吗？');" /></p>
<asp:Label ID="LblNoOrder" runat="server" Text="没有可以合并到的订单（须是同一会员的未付款、未发货、未确认的订单）。" Visible="false" />
